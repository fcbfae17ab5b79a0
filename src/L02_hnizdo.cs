/*
 * Lets toby knock a nest down by hitting it several times. Each hit has a cooldown and plays a
 * touch animation. The final hit makes the nest fall, disables its collider, and after delays
 * shakes the camera and sends messages to the listed objects.
 */
using UnityEngine;

public class L02_hnizdo : MonoBehaviour {
	 
	public GameObject L01_Hnizdo;

	private Animator anim;
	private CameraEarthquake cameraShaker;
	public int lives = 4;
	private AudioSource audio;

	public GameObject[] gameobjects;
	public string[] messages;
	public float messageDelay;

	// delay timer for minddling with hitting nest
	private float timer = 1.7f;

	void Awake () {
		anim = L01_Hnizdo.GetComponent <Animator>();
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
		audio = GetComponent <AudioSource>();
	}

	void Update () {
		// Counts down without limit; its starting value of 1.7 gives a grace period before the
		// first hit counts.
		timer -= Time.deltaTime;
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby" && timer < 0) {
			audio.Play();
			// After a hit, the next one counts only after 1.8 seconds.
			timer = 1.8f;
			anim.SetTrigger ("touch");
			ReduceLives ();


		}
	}

	void ReduceLives () {
		lives--;
		// With the default 4 lives, the fourth counted hit makes the nest fall, and the collider
		// is disabled so that no further hits register.
		if (lives <= 0) {
			anim.SetTrigger ("fall");
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			Invoke("SendMessages", messageDelay);
			Invoke("CamShake", 1.6f);
		}
	}

	void CamShake () {
		cameraShaker.ShakeCam(0.1f, 0.05f, 0.003f);
	}

	void SendMessages () {
		// gameobjects and messages are paired by index, so messages needs at least as many entries
		// as gameobjects.
		if (gameobjects.Length > 0 && messages.Length > 0) {
			for (int i = 0; i < gameobjects.Length; i++) {
				gameobjects[i].SendMessage (messages[i]);
			}
		}
	}
}
