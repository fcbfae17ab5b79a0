/*
 * On the first qualifying entry, two timers start independently: ShakeCamera after shakeDelay and
 * SetAnim after delay, so the shake and the animator changes need not coincide. SetAnim applies
 * only the animator parameters whose names are filled in, then optionally calls
 * evilToby.RunWithNothing.
 */
using UnityEngine;


/// <summary>
/// Scheduled animator changes, sound and camera shake, started by the object named toby (once with oneUseOnly).
/// </summary>
public class AnimTrigger : MonoBehaviour {
    new AudioSource audio;

    public Animator anim;
    public float delay;

    [Header("set animator")]

    public string _float;
    public float floatValue;
    public string _int;
    public int intValue;
    public string _bool;
    public bool boolValue;
    public string _trigger;
    public evilTobyController evilToby;

    public bool playSound;
    public AudioClip sound;

    CameraEarthquake cameraShaker;
    public bool camShake;
    public float camShakeDelay;
    public float camShakeStrength;
    public float camShakeDrag;
    public float shakeDelay;

    public bool oneUseOnly = true;
    bool usedOnceAlready;

	// Use this for initialization
	void Awake () {
        audio = GetComponent<AudioSource>();
        // Camera.main is read once here, and if no camera is tagged MainCamera it is null and this
        // line throws.
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Without oneUseOnly, every entry by toby schedules another pair of calls, so quick
        // re-entries can overlap.
        if (oneUseOnly && usedOnceAlready)
            return;
        if (other.name == "toby")
        {
            // Set on the first entry, so with oneUseOnly later entries do nothing for this instance.
            usedOnceAlready = true;
            Invoke("ShakeCamera", shakeDelay);
            Invoke("SetAnim", delay);
        }
    }

    void SetAnim()
    {
        // Play starts the AudioSource's own clip and PlayOneShot layers sound on top, so both may
        // be heard.
        if (audio != null && playSound)
        {
            audio.Play();
            if (sound != null)
                audio.PlayOneShot(sound);
        }
        // An empty name skips that parameter, and the four checks are independent, so any mix of
        // float, int, bool and trigger can be set.
        if (_float.Length > 0)
        {
            anim.SetFloat(_float, floatValue);
        }
        if (_int.Length > 0)
        {
            anim.SetInteger(_int, intValue);
        }
        if (_bool.Length > 0)
        {
            anim.SetBool(_bool, boolValue);
        }
        if (_trigger.Length > 0)
        {
            anim.SetTrigger(_trigger);
        }
        if (evilToby != null)
        {
            evilToby.RunWithNothing();
        }
    }

    void ShakeCamera()
    {
        if (camShake&&cameraShaker != null)
        {
            cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
        }
    }
}
