/*
 * Slides an object between two local y heights. State 1 is the start height, and state 0 is 0.12
 * units away, with the direction flipped when the y scale is negative. SwitchKolicek picks the
 * target and ignores values other than 0 and 1, and Update eases toward it.
 */
using UnityEngine;

public class L15_puzzleKolicek : MonoBehaviour {

	public float moveSpeed = 1.0f;
	public int state = 1;
	private float position1;
	private float position0;
	
	private float targetPosition;
	private int scaleSwitch = 1;

	private void Awake ()
	{
		if (transform.localScale.y < 0) {
			scaleSwitch*=-1;
		}
		position1 = transform.localPosition.y;
		position0 = transform.localPosition.y + (0.12f*scaleSwitch);
		targetPosition = position1;
	}

	private void Update ()
	{
		float posY = Mathf.Lerp (transform.localPosition.y, targetPosition, Time.deltaTime * moveSpeed);
		transform.localPosition = new Vector3 (transform.localPosition.x, posY, transform.localPosition.z);
	}

	public void SwitchKolicek (int stat)
	{
		if (stat == 1) {
			state = 1;
			targetPosition = position1;
		} else if (stat == 0) {
			state = 0;
			targetPosition = position0;
		}
	}
}
