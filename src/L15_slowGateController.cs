/*
 * Moves a gate toward gatePosA or gatePosB and mutes or unmutes its sound depending on whether it
 * moved since the last frame. GateOpen heads to B at gateSpeedUp, and GateClose heads to A at
 * gateSpeedDown. When the gate reaches B exactly, MoveGate sends it back to A at the slower speed,
 * so an opened gate closes again by itself.
 */
using UnityEngine;

public class L15_slowGateController : MonoBehaviour {

	public Transform gatePosA;
	public Transform gatePosB;
	private float gateSpeed;

	private Vector2 targetPosition;
	public float gateSpeedUp = 0.3f;
	public float gateSpeedDown = 0.1f;

	private float positionDelta;
	private float lastPosY;

	private void Awake ()
	{
		gateSpeed = gateSpeedUp;
		targetPosition = gatePosA.localPosition;
		lastPosY = Mathf.Abs (transform.localPosition.y);
	}

	private void Update ()
	{
		// Compares absolute y values between frames, and a change of exactly zero mutes the sound.
		positionDelta = Mathf.Abs (Mathf.Abs (transform.localPosition.y) - lastPosY);

		lastPosY = Mathf.Abs (transform.localPosition.y);
		if (positionDelta == 0)
			GetComponent<AudioSource> ().volume = 0;
		else
			GetComponent<AudioSource> ().volume = 0.7f;
		MoveGate ();
	}

	private void MoveGate ()
	{
		if (transform.localPosition == gatePosB.localPosition) {
			targetPosition = gatePosA.localPosition;
			gateSpeed = gateSpeedDown;
		}
		
		transform.localPosition = Vector2.MoveTowards (transform.localPosition, targetPosition, Time.deltaTime*gateSpeed);
	}

	public void GateOpen ()
	{
		GetComponent<AudioSource> ().volume = 0.7f;
		GetComponent<AudioSource> ().pitch = 1.1f;
		gateSpeed = gateSpeedUp;
		targetPosition = gatePosB.localPosition;
	}

	public void GateClose ()
	{
		GetComponent<AudioSource> ().volume = 1;
		GetComponent<AudioSource> ().pitch = 0.9f;
		gateSpeed = gateSpeedDown;
		targetPosition = gatePosA.localPosition;
	}
}
