/*
 * Rotates this object toward a z angle of 15 or -8 at rotateSpeed degrees per second, and
 * MoveHoupacka switches between the two targets. The sound plays at full volume only while the
 * rotation has not reached the target.
 */
using UnityEngine;

public class L18_017_houpackaController : MonoBehaviour 
{
	private Quaternion rot0;
	private Quaternion rot1;
	private Quaternion targetRot;
	public float rotateSpeed = 15;

	private void Start ()
	{
		rot0.eulerAngles = new Vector3 (0, 0, 15);
		rot1.eulerAngles = new Vector3 (0, 0, -8);
		targetRot = rot0;
		
	}

	private void FixedUpdate ()
	{
		Rotate ();
	}

	public void MoveHoupacka ()
	{
		if (targetRot == rot0)
			targetRot = rot1;
		else
			targetRot = rot0;
	}

	private void Rotate ()
	{
		if (transform.rotation != targetRot)
		{
			GetComponent<AudioSource> ().volume = 1;
		} 
		else
		{
			GetComponent<AudioSource> ().volume = 0;
		}

		transform.rotation = Quaternion.RotateTowards (transform.rotation, targetRot, Time.deltaTime * rotateSpeed);
	}
}
