/*
 * Turns a dial through six stops 60 degrees apart, while Update eases the z rotation toward the
 * current stop. Each accepted press or click advances position, with 6 wrapping to 1, and asks the
 * shared L15_puzzle to check the combination. Presses are ignored once that L15_puzzle is
 * unlocked.
 */
using UnityEngine;

public class L15_puzzleKolecko : MonoBehaviour {

	public L15_puzzle puzzleController;

	public int position =1;
	private float targetAngle;
	private float[] angles = {0,60,120,180,240,300};

	public float rotSpeed = 1.0f;

	private void Awake ()
	{
		targetAngle = angles [0];
	}

	private void Update ()
	{
		float lerpAngle = Mathf.LerpAngle (transform.eulerAngles.z, targetAngle, Time.deltaTime * rotSpeed);
		transform.eulerAngles = new Vector3 (0, 0, lerpAngle);
	}

	private void Rotate ()
	{
		if (position == 6) 
		{
			position = 1;
		}
		else 
		{
			position++;
		}
		
		targetAngle = angles [position-1];
	}

	private void OnLeftClick ()
	{
		if ( !puzzleController.unlocked ) 
		{
			GetComponent<AudioSource> ().Play ();
			Rotate ();
			CheckCombination ();
		}
	}

	public void PushButton ()
	{
		if ( !puzzleController.unlocked ) 
		{
			GetComponent<AudioSource> ().Play ();
			Rotate ();
			CheckCombination ();
		}
	}

	private void CheckCombination ()
	{
		puzzleController.CheckCombination ();
	}
}
