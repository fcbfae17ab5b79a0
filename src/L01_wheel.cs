/*
 * Spins the wheel for stopDelay seconds after RunWheel is called.
 */
using UnityEngine;

public class L01_wheel : MonoBehaviour {

	public bool rotateWheel;
	public float rotSpeedAndDirection = 50f;
	public float stopDelay;

	void Update () {
		if (rotateWheel) {
			// The value is in degrees per second around z; a negative value reverses the spin.
			transform.Rotate(new Vector3(0, 0, 1) * Time.deltaTime * rotSpeedAndDirection);

		}
	}

	public void RunWheel () {
		rotateWheel = true;
		
		Invoke("StopWheel", stopDelay);
	}
	
	void StopWheel () {
		rotateWheel = false;
	}
}
