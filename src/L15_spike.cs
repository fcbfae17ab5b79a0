/*
 * Kills and respawns the object named toby when it enters this trigger. It plays the spike sound,
 * fires the Death animation trigger and can shake the camera. Invoke then schedules a fade out,
 * the respawn trigger, a move to the spawner and a fade in, and the configured messages are sent
 * right away. isDying blocks further hits until respawnDelay + 0.5 s has passed, and debugOnly
 * only logs what touched it.
 */
using UnityEngine;

public class L15_spike : MonoBehaviour {

	public GameObject[] objectsToSendMessage;
	public string[] messagesToSend;
	public float[] values;

	public GameObject spawner;

	private GameObject toby;
	private Animator anim;

	private GameObject _GM;
	private GameObject _MainAudioPlayer;

	private bool isDying = false;
	public float respawnDelay = 1.5f;
	public bool debugOnly = false;
	
	private CameraEarthquake cameraShaker;
	public bool camShake = false;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;

	private void Awake ()
	{
		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();

		toby = GameObject.Find ("toby");
		anim = toby.transform.Find ("skeleton").GetComponent<Animator> ();

		_GM = GameObject.Find ("_GM");
		_MainAudioPlayer = GameObject.Find ("_MainAudioPlayer");

		// if some of spawn was not set, find first one
		if (spawner == null) {
			spawner = GameObject.Find ("spawner");
			if (spawner == null)
				print ("Cant find spawner -> "  + name);
		}
	}

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (debugOnly) {
			print (other.name + " hit spike!");
			return;
		}

		if (!isDying && other.name == "toby") {

			if (GetComponent<AudioSource>() != null)
				GetComponent<AudioSource> ().Play ();

			
			isDying = true;
		Invoke ("IsDyingFalse", respawnDelay+0.5f);
		
		

			if (other.name == "toby")
				Respawn ();

			// Uses the same rule as the other message senders: the two arrays must have equal
			// nonzero length, and a zero or missing value sends the message with no argument.
			if (messagesToSend.Length == objectsToSendMessage.Length && objectsToSendMessage.Length > 0)
			{
				for (int i = 0; i < messagesToSend.Length; ++i)
				{
					if (values.Length > i && values [i] != 0)
					{
						objectsToSendMessage [i].SendMessage (messagesToSend [i], values [i]);
					}
					else 
					{
						objectsToSendMessage [i].SendMessage (messagesToSend [i]);
					}
				}
			}
		} else {
			return;
		}
	}	

	private void Respawn ()
	{
		if (camShake)
			cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);

		AnimSetTriggerDeath ();
		// With respawnDelay at 1.5 the order is: fade out at 1.5 s, respawn trigger at 1.7, move
		// to the spawner at 1.9, isDying cleared at 2.0, and fade in at 3.7.
		Invoke ("AnimSetTriggerRespawn", respawnDelay + 0.2f);

		Invoke ("FadeOut", respawnDelay);
		Invoke ("FadeIn", respawnDelay+2.2f);

		Invoke ("MoveTobyToRespawn", respawnDelay+0.4f);


	}

	private void AnimSetTriggerRespawn ()
	{
		anim.SetTrigger ("respawn");	
	}

	private void AnimSetTriggerDeath ()
	{
		anim.SetTrigger ("Death");
	}

	private void MoveTobyToRespawn ()
	{


		// Keeps toby's own z, so only x and y come from the spawner, and clears isDeath on its
		// controller.
		toby.transform.position = new Vector3 (spawner.transform.position.x, spawner.transform.position.y, toby.transform.position.z);
		toby.GetComponent<PlayerControllerTouchLayer> ().isDeath = false;
	}

	private void IsDyingFalse ()
	{
		isDying = false;
	}

	private void FadeIn ()
	{
		_GM.GetComponent<Fading> ().BeginFade (-1);
	}

	private void FadeOut ()
	{
		_GM.GetComponent<Fading> ().BeginFade (30);
	}
}
