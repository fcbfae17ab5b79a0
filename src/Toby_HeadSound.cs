/*
 * Plays this object's AudioSource when any trigger collider not named "toby" enters, but only
 * while tobyController reports the player is not grounded.
 */
using UnityEngine;

public class Toby_HeadSound : MonoBehaviour {

    private AudioSource aud;

    public PlayerControllerTouchLayer tobyController;

    void Awake()
    {
        aud = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
            return;

        print(other.name);
        PlaySound();
    }

    void PlaySound()
    {
        if (aud != null)
        {
            if (!tobyController.grounded)
                aud.Play();
        }
    }
}
