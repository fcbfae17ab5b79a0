/*
 * Moves the child "Trap" between the local positions of children "posA" and "posB", at moveSpeedUp
 * or moveSpeedDown depending on the target. ChangeTarget re-invokes itself, so after startDelay
 * the trap alternates: toward posB for delayDown seconds, then toward posA for delayUp. A looping
 * clip plays while it rises. The impact clip and particles fire particleDelay after each descent
 * starts. The loop stops once Trap's Y equals posA's.
 */
using UnityEngine;

public class L04_fallTrap : MonoBehaviour
{

	public float moveSpeedUp;
	public float moveSpeedDown;
	public float delayUp;
	public float delayDown;
	public float startDelay;
	public ParticleSystem particles;
	public float particleDelay;
	public AudioClip pressUpLoop;
	public AudioClip pressHitGround;
	Vector2 posA, posB, targetPos;
	Transform trap;

	void Awake ()
	{

		posA = transform.Find ("posA").localPosition;
		posB = transform.Find ("posB").localPosition;
		targetPos = posA;

		trap = transform.Find ("Trap");

		Invoke ("ChangeTarget", startDelay);

	}

	void Update ()
	{
		if (targetPos == posA) {
			trap.localPosition = Vector2.MoveTowards (trap.localPosition, targetPos, Time.deltaTime * moveSpeedUp);
		}
		else {
			trap.localPosition = Vector2.MoveTowards (trap.localPosition, targetPos, Time.deltaTime * moveSpeedDown);
		}

		if (trap.localPosition.y == posA.y) {
			GetComponent<AudioSource> ().Stop ();
		}
	}

	public void ChangeTarget ()
	{
		if (targetPos == posA) {
			Invoke ("PlayParticles", particleDelay);
			targetPos = posB;
			Invoke ("ChangeTarget", delayDown);
		}
		else {
			GetComponent<AudioSource> ().clip = pressUpLoop;
			GetComponent<AudioSource> ().loop = true;
			GetComponent<AudioSource> ().Play ();
			targetPos = posA;
			Invoke ("ChangeTarget", delayUp);
		}
	}

	void PlayParticles(){
		GetComponent<AudioSource> ().clip = pressHitGround;
		GetComponent<AudioSource> ().loop = false;
		GetComponent<AudioSource> ().Play ();

		if (particles != null) {
			particles.Play ();
		}
	}
}
