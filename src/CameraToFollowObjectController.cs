/*
 * Moves this object each frame from two inputs and keeps it inside a rectangle. Horizontal and
 * vertical axis input is scaled by speedX, speedY and frame time. Device tilt is added without any
 * scaling. The position is then clamped to minX..maxX and minY..maxY, and z is kept.
 */
using UnityEngine;

public class CameraToFollowObjectController : MonoBehaviour
{	

	public float speedX = 0.1f;
	public float speedY = 0.1f;

	public float minX;
	public float minY;

	public float maxX = 3f;
	public float maxY = 1f;
	public float YoffSet;

	public bool debugLogs;
	public bool debugGyroInput;

	void Start ()
	{
		Input.gyro.enabled = false;
		// The gyro stays off until GyroOn runs five seconds after Start, but the tilt values are
		// still read every frame.
		Invoke ("GyroOn", 5);
	} 

	void Update ()
	{
		float axisX = Input.GetAxis ("Horizontal");
		float axisY = Input.GetAxis ("Vertical");

		if (debugLogs) {
			print ("InputX:" + axisX);
			print ("InputY:" + axisY);
		}
		Vector3 movement = new Vector3 (speedX * Time.deltaTime * axisX, speedY * Time.deltaTime * axisY, 0);
		transform.Translate (movement);
	
		float gyroX = Input.acceleration.x;
		// Subtracting YoffSet means a device held with acceleration.y equal to YoffSet causes no
		// vertical drift.
		float gyroY = Input.acceleration.y - YoffSet;
		if (debugGyroInput) {
			print ("GyroX:" + gyroX);
			print ("GyroY:" + gyroY);
		}

			
		transform.Translate (gyroX, gyroY, 0);

		float clampX = Mathf.Clamp (transform.position.x, minX, maxX);
		float clampY = Mathf.Clamp (transform.position.y, minY, maxY);
		transform.position = new Vector3 (clampX, clampY, transform.position.z);

	}

	void GyroOn ()
	{
		Input.gyro.enabled = true;
	}

}
