/*
 * Spins a block by itself through 0, 90, 180 and 270 degrees. After five seconds, and then every
 * delay seconds, ChangeTarget plays a sound and picks the next quarter, and Update eases the
 * rotation toward it.
 */
using UnityEngine;

public class L18_otocnyBlokController : MonoBehaviour {

	public float turnSpeed = 5f;
	public float delay = 3f;

	public bool startArmed = true;

	private Quaternion angleA;
	private Quaternion angleB;
	private Quaternion angleC;
	private Quaternion angleD;
	private Quaternion[] angles;
	private Quaternion targetAngle;
	private int nextTarget;


	void Awake () {

		angleA.eulerAngles = new Vector3(0f, 0f, 0f);
		angleB.eulerAngles = new Vector3(0f, 0f, 90f);
		angleC.eulerAngles = new Vector3(0f, 0f, 180f);
		angleD.eulerAngles = new Vector3(0f, 0f, 270f);
		angles = new Quaternion[4];
		angles[0] = angleA;
		angles[1] = angleB;
		angles[2] = angleC;
		angles[3] = angleD;
		// With startArmed false the block begins at 90 degrees, so the whole cycle runs one
		// quarter ahead.
		if (startArmed) {
			targetAngle = angles[0];
			nextTarget = 0;
		} else {
			targetAngle = angles[1];
			nextTarget = 1;
		}

		InvokeRepeating("ChangeTarget", 5f, delay);
	}


	void Update() {
		// Lerp closes a fraction of the remaining gap each frame, so each turn slows as it nears
		// the target.
		transform.rotation = Quaternion.Lerp(transform.rotation, targetAngle, Time.deltaTime * turnSpeed);
	}

	void ChangeTarget() {

		if (GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource>().Play();
		}

		if (nextTarget == 3) {
			nextTarget = 0;
		} else {
			nextTarget += 1;
		}
		targetAngle = angles[nextTarget];
	}
}
