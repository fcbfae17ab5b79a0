/*
 * When "toby" enters the trigger, it plays sound 2 on the "_MainAudioPlayer" object and fires
 * "collapse" on platformParent's Animator. Both happen at once, or after delay seconds, in which
 * case camera shake may follow. isPlayingCollapsingSound blocks retriggering until two seconds
 * after the sound. Collide drops the platform to physics and disables its box collider;
 * DestroyParent removes platformTopParent.
 */
using UnityEngine;

public class L04_stepOnChecker : MonoBehaviour {

	public GameObject platformTopParent;

	public GameObject platformParent;
	public GameObject platform;

	public float delay;

	GameObject toby;
	Animator anim;
	GameObject _MainAudioPlayer;
	bool isPlayingCollapsingSound;

	//camera shake
	private CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay, camShakeStrength, camShakeDrag;

	// Use this for initialization
	void Start () {
		anim = platformParent.GetComponent<Animator> ();

		toby = GameObject.Find ("toby");
		_MainAudioPlayer = GameObject.Find ("_MainAudioPlayer");

		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();
	}


	void OnTriggerEnter2D(Collider2D other){
		if (other.name == "toby") {
			// Delay 1.5 starts sound and animation at 1.5 s and clears the flag at 3.5 s; delay 0
			// does both now, unshaken.
			if (delay != 0) {
				if (isPlayingCollapsingSound == false) {
					isPlayingCollapsingSound = true;
					Invoke ("DelayedCollapse", delay);
					Invoke ("AnimSetTriggerCollapse", delay);
				}
			} else {
				if (isPlayingCollapsingSound == false) {
					isPlayingCollapsingSound = true;
					_MainAudioPlayer.GetComponent<MainAudioPlayer> ().PlaySound (2);
					Invoke ("SetIsPlayingCollapsigSoundFalse", 2f);
					anim.SetTrigger ("collapse");

				}
			}

		}
	}

	void AnimSetTriggerCollapse(){
		anim.SetTrigger ("collapse");

		//camera shake
		if(camShake){
			cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);
		}
	}

	void DelayedCollapse(){
		_MainAudioPlayer.GetComponent<MainAudioPlayer> ().PlaySound (2);
		Invoke ("SetIsPlayingCollapsigSoundFalse", 2f);
	}

	void SetIsPlayingCollapsigSoundFalse(){
		isPlayingCollapsingSound = false;
	}

	void Collide(){
		platform.GetComponent<Rigidbody2D> ().isKinematic = false;
		platform.GetComponent<BoxCollider2D> ().enabled = false;
	}

	void DestroyParent(){
		Destroy (platformTopParent);
	}
}
