/*
 * Moves a platform back and forth between two local points, switching its target on a fixed timer.
 * The trip to B eases in with Lerp and plays particles, and the trip back to A moves at constant
 * speed.
 */
using UnityEngine;

public class L02_VerticalMovPlatform : MonoBehaviour {

	public Transform posA;
	public Transform posB;
	public ParticleSystem particles;

	private Vector2 positionA;
	private Vector2 positionB;
	private Vector2 targetPosition;

	public float speed = 1;
	[Range(1, 10)]
	public float delay = 5f;
	private bool lerpMove = true;

	void Start () {
		if (posA && posB) {
			positionA = posA.localPosition;
			positionB = posB.localPosition;
			targetPosition = positionA;
			
			// The first switch comes after 2 seconds, then every delay seconds.
			InvokeRepeating ("SwitchTarget", 2f, delay);
			
		} else {
			print ("assign posA ans posB");
			return;
		}

	}
	
	// Update is called once per frame
	void Update () {


		if (lerpMove) {
			LerpElevator ();
		} else {
			MoveElevator ();
		}

	}

	void MoveElevator () {
		
		if (!posA || !posB) {
			print ("Assign posA and posB");
			return;
		}
		
		transform.localPosition = Vector2.MoveTowards (transform.localPosition, targetPosition, speed * Time.deltaTime);
	}

	void LerpElevator () {
		
		if (!posA || !posB) {
			print ("Assign posA and posB");
			return;
		}
		
		// Lerp covers a fraction of the remaining gap each frame; at speed 1 and 60 fps that is
		// about 1.7%, so the platform slows as it nears B.
		transform.localPosition = Vector2.Lerp (transform.localPosition, targetPosition, speed * Time.deltaTime);
	}

	void SwitchTarget () {
		GetComponent <AudioSource> ().Play ();

		// Comparing against positionA decides the direction, and the movement mode is chosen
		// together with it.
		if (targetPosition == positionA) {
			
			if(particles != null){
				particles.Play();
			}
			
			lerpMove = true;
			targetPosition = positionB;

		} else {
			lerpMove = false;
			targetPosition = positionA;
		}
	}

}
