/*
 * Turns a wheel in quarter steps. Start builds four 90-degree z rotations, RotateWheel advances
 * position and wraps 3 back to 0, and FixedUpdate rotates toward the chosen angle at rotateSpeed
 * degrees per second.
 */
using UnityEngine;

public class L18_otocneKoloController : MonoBehaviour {

	public int position;
	public float rotateSpeed = 150f;

	private Quaternion rot0;
	private Quaternion rot1;
	private Quaternion rot2;
	private Quaternion rot3;
	private Quaternion[] rotations;
	private Quaternion targetRot;

	void Start () {

		rot0.eulerAngles = new Vector3(0f, 0f, 0f);
		rot1.eulerAngles = new Vector3(0f, 0f, 90f);
		rot2.eulerAngles = new Vector3(0f, 0f, 180f);
		rot3.eulerAngles = new Vector3(0f, 0f, 270f);
		rotations = new Quaternion[4];
		rotations[0] = rot0;
		rotations[1] = rot1;
		rotations[2] = rot2;
		rotations[3] = rot3;
		// position must be 0 to 3 here, or indexing the array throws.
		targetRot = rotations[position];
	}


	void FixedUpdate() {
		Rotate();
	}


// public
	public void RotateWheel() {

		if (GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource>().Play();
		}

		if (position == 3) {
			position = 0;
		} else {
			position += 1;
		}
		targetRot = rotations[position];
	}
//.


	void Rotate() {
		// At 150 degrees per second, a quarter turn takes 0.6 seconds.
		transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRot, Time.deltaTime * rotateSpeed);
	}
}
