/*
 * Drives a breakable wall's animation from toby pushing into it, and removes a blocking square
 * once the wall has reached its break states.
 */
using UnityEngine;

public class L01_brokenableWall : MonoBehaviour {

	public Animator tobySkeleton;
	public GameObject square;
	private Animator anim;

	public bool isPlayerAround;
	public bool isPlayerPushing;

	public AudioClip breakSound; 

	private CameraEarthquake cameraShaker;

	public bool shakeCam = true;


	void Awake () {
		anim = gameObject.GetComponent <Animator>();
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}

	void Update () {
		// Pushing means toby is in range and the animator's Speed is above 0.3; this is
		// re-evaluated every frame, so stopping ends the break animation.
		if (tobySkeleton.GetFloat ("Speed") > 0.3 && isPlayerAround) {
			isPlayerPushing = true;
		} else {
			isPlayerPushing = false;
		}

		anim.SetBool ("isBreaking", isPlayerPushing);
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {
			isPlayerAround = true;
		}
	}

	void OnTriggerExit2D( Collider2D other ) {
		if (other.name == "toby") {
			isPlayerAround = false;
		}

		// The square is hidden only on a trigger exit that happens while the animator is in one of
		// the two break states.
		if (anim.GetCurrentAnimatorStateInfo (0).IsName ("L01_brokeableWall_break") || 
		    anim.GetCurrentAnimatorStateInfo (0).IsName ("L01_brokeableWall_idle2")) {
			square.SetActive (false);	
		}
	}

	/// <summary>
	/// Plays the break clip at full volume and, unless disabled, gives a short fixed camera shake.
	/// </summary>
	public void PlayBreakSound() {
		GetComponent <AudioSource>().PlayOneShot(breakSound, 1f);
		if (shakeCam) {

			cameraShaker.ShakeCam(0.5f, 0.05f, 0.003f);

		}
	}
}
