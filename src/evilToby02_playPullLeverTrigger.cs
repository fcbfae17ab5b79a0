/*
 * Runs a one-time sequence when the object named "toby" enters the trigger. It sends PullLever to
 * evilToby, can play sound at once, and schedules the ground fall at 3.5 s and the AudioSource's
 * own clip at 4 s. AnimateFallingGround triggers the animator and shakes the main camera. It then
 * schedules SendMessages after messagesDelay and, when root is set, the evilToby shutdown after 1
 * s.
 */
using UnityEngine;

public class evilToby02_playPullLeverTrigger : MonoBehaviour {

    public GameObject evilToby;

    CameraEarthquake cameraShaker;


    public Animator fallingGroundAnimator;
    public CameraEarthquake mainCameraEarthquake;

    public string[] messagesToSend;
    public GameObject[] objectsToSendMessage;

    public float[] values;

    public float messagesDelay;

    public ParticleSystem part_fallingDust;

    private bool wasMessagesSent = false;

    public float earthquakeLength = 21.6f;

    public GameObject root;

    public bool playSound;
    public AudioClip sound;

    private AudioSource audio;


    void Awake()
    {
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
        audio = GetComponent<AudioSource>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby" && !wasMessagesSent)
        {   
            wasMessagesSent = true;

            evilToby.SendMessage("PullLever");
            Invoke("AnimateFallingGround", 3.5f);

            Invoke("PlaySound", 4f);

            if(audio != null && playSound)
            if (sound != null)
                    audio.PlayOneShot(sound);

        }
    }

    private void PlaySound()
    {
        if (audio == null)
        {
            return;
        }

        if (audio.clip != null)
        {
            audio.Play();
        }

    }

    void AnimateFallingGround()
    {
        if (fallingGroundAnimator != null)
        {
            fallingGroundAnimator.SetTrigger("groundFall");
        }

        cameraShaker.ShakeCam(3, 0.05f, 0.001f);

        Invoke("SendMessages", messagesDelay);

        if (mainCameraEarthquake != null)
            Invoke("RunEarthquake", 0.5f);

        if(root != null)
        Invoke("SetEvilTobySkeletonToNotActive", 1f);
    }

    void RunEarthquake()
    {
        print("opravit camera shake !!!");
    }

    void SendMessages()
    {
        // messagesToSend and objectsToSendMessage are paired by index and must have the same
        // length, or nothing is sent. values is optional and may be shorter.
        if (messagesToSend.Length == objectsToSendMessage.Length && objectsToSendMessage.Length > 0)
        {
            for (int i = 0; i < messagesToSend.Length; i++)
            {
                // A value of 0 means no argument, so a message cannot carry 0. For example, values
                // {2, 0} sends the first message with 2 and the second with none.
                if (values.Length > i && values[i] != 0)
                {
                    objectsToSendMessage[i].SendMessage(messagesToSend[i], values[i]);
                }
                else
                {
                    objectsToSendMessage[i].SendMessage(messagesToSend[i]);
                }
            }
        }
    }

    void SetEvilTobySkeletonToNotActive()
    {
        root.SetActive(false);

        evilToby.GetComponent<Rigidbody2D>().isKinematic = true;
        evilToby.GetComponent<BoxCollider2D>().enabled = false;
        evilToby.GetComponent<CircleCollider2D>().enabled = false;
    }
}
