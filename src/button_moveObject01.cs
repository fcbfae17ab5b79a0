/*
 * Toggles an object between positionA and positionB when ButtonDown is pressed while something is
 * inside the button's trigger. The object eases toward the chosen target every frame. The button
 * shadow is hidden while a collider is inside and shown when it leaves.
 */
using UnityEngine;

public class button_moveObject01 : MonoBehaviour
{
	public GameObject buttonShadow;
	public GameObject _GM;
	public bool isPlayerAroundButton;

	public GameObject controledObject;
	public GameObject positionA;
	public GameObject positionB;
	public float speed;
	bool TouchControllEnabled;

	bool isMoving;
	Vector3 newPosition;
	Vector3 origPosition;
	bool isElevatorUp;

	void Start ()
	{
		TouchControllEnabled = _GAME_SETTINGS.touchControll;
		newPosition = positionA.transform.position;
	}

	void Update ()
	{
		// Each press flips isElevatorUp. The first press heads to positionB, since the target
		// starts at positionA.
		if (Input.GetButtonDown ("ButtonDown") && isPlayerAroundButton) {
			if (!isElevatorUp) {
				isElevatorUp = true;
				newPosition = positionB.transform.position;
			} else {
				isElevatorUp = false;
				newPosition = positionA.transform.position;
			}

		}

		controledObject.transform.position = Vector3.Lerp (controledObject.transform.position, newPosition, speed * Time.deltaTime);
	}


	/// <summary>
	/// Any collider entering counts, with no name check.
	/// </summary>
	void OnTriggerEnter2D ()
	{
		isPlayerAroundButton = true;
		if (!isMoving) {
			buttonShadow.GetComponent<SpriteRenderer> ().enabled = false;
		}
	}

	void OnTriggerExit2D ()
	{
		isPlayerAroundButton = false;
		buttonShadow.GetComponent<SpriteRenderer> ().enabled = true;
	}
}
