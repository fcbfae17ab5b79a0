/*
 * Plays pakaSound once through this object's AudioSource when PlayPakaSound is called.
 */
using UnityEngine;

public class evilToby02_playPakaSound : MonoBehaviour {

    public AudioClip pakaSound;

    public void PlayPakaSound()
    {
        GetComponent<AudioSource>().PlayOneShot(pakaSound, 1);
    }
}
