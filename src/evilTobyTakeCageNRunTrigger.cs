/*
 * When toby enters, it can shake the main camera and plays the source's clip. It sends evil Toby
 * TakeCageNRun or RunWithNothing, depending on runWithNothing. One second later it sets toby's
 * maxSpeed to 1.2 and its skeleton's isRunning to true.
 */
using UnityEngine;

public class evilTobyTakeCageNRunTrigger : MonoBehaviour {
    public GameObject evilToby;
	public GameObject toby;
	public GameObject tobySkeleton;
	public bool runWithNothing;

	AudioSource audio;
	public bool playSound;
	public AudioClip sound;
	bool isSoundPlayedAlready;

	CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;

	void Awake(){
		// Either reference may be missing; the null checks below then skip the audio and the
		// shake.
		audio = GetComponent<AudioSource> ();
		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();
	}


    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name=="toby")
        {
			if(camShake && cameraShaker != null){
				cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);
			}

			if(audio != null && audio.clip != null){
				audio.Play ();
			}
			if (!runWithNothing) {
				evilToby.SendMessage ("TakeCageNRun");
			} else if (runWithNothing) {
				evilToby.SendMessage ("RunWithNothing");
			}

			// Only this one-shot is limited to the first entry; every other step repeats each time
			// toby enters.
			if(audio != null && playSound && sound != null && !isSoundPlayedAlready){
				isSoundPlayedAlready = true;
				audio.PlayOneShot (sound);
			}
			Invoke ("SetTobyAnimationNSpeed", 1);
        }
    }

	void SetTobyAnimationNSpeed(){
		if (toby != null) {
			toby.GetComponent<PlayerControllerTouchLayer> ().maxSpeed = 1.2f;
		}
		if (tobySkeleton != null) {
			tobySkeleton.GetComponent<Animator> ().SetBool ("isRunning", true);
		}
	}
}
