/*
 * Fires the jump animation trigger and its sound on a repeating timer: first after startDelay,
 * then every betweenJumpsDelay seconds, and once more whenever trigger is ticked. PlayPartJump and
 * PlayPartFall restart their particle systems from the beginning.
 */
using UnityEngine;

public class L07_bigSandWorm : MonoBehaviour
{
	public ParticleSystem particleJump;
	public ParticleSystem particleFall;
	[Header ("Timing")]
	[Range (0, 5)]
	public float startDelay = 1;
	[Range (2.9f, 15)]
	public float betweenJumpsDelay = 4;
	public bool autoJumping = true;
	[Space (10)]
	public bool trigger;
	private Animator anim;
	private float timer;


	void Awake ()
	{
		anim = GetComponent<Animator> ();
		timer = startDelay;
	}

	void Update ()
	{
		if (trigger) {
			// trigger is cleared first, so ticking it fires exactly one jump.
			trigger = false;
			Jump ();
		}
		if (autoJumping) {
			Timer ();
		}
	}

	void Timer ()
	{
		timer -= Time.deltaTime;
		if (timer < 0) {
			timer = betweenJumpsDelay;
			Jump ();
		}
	}

	public void Jump ()
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().Play ();
		}
		anim.SetTrigger ("jump");
	}

	public void PlayPartJump ()
	{
		if (particleJump.isPlaying) {
			particleJump.Stop ();
		}
		particleJump.Play ();
	}

	public void PlayPartFall ()
	{
		if (particleFall.isPlaying) {
			particleFall.Stop ();
		}
		particleFall.Play ();
	}
}
