/*
 * When the object named toby enters this trigger, the parent's Rigidbody2D turns non-kinematic
 * after 0.5 seconds, so physics drops it, and after 1 second this AudioSource plays its clip.
 */
using UnityEngine;

public class ANIM_hruska : MonoBehaviour
{
    Rigidbody2D rig;
    AudioSource _audio;
    bool isPlayed;

    // Use this for initialization
    void Awake()
    {
        rig = transform.parent.gameObject.GetComponent<Rigidbody2D>();
        _audio = GetComponent<AudioSource>();

    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            Invoke("DropFruit", 0.5f);
            Invoke("PlayAudio", 1f);
        }
    }
    void DropFruit()
    {
        rig.isKinematic = false;
    }

    void PlayAudio()
    {
        // isPlayed limits the sound to a single play even if toby enters again.
        if (GetComponent<AudioSource>().clip != null && !isPlayed)
        {
            _audio.Play();
            isPlayed = true;
        }
    }
}
