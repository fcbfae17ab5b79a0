/*
 * Toggles controledOBJ between positionA and positionB on a ButtonDown press while toby is inside
 * the trigger, unless touch control is on. The shadow is shown only while the object is at or
 * heading to positionA. Movement eases toward the current target every frame.
 */
using UnityEngine;

public class button_moveObject03 : MonoBehaviour {
	public GameObject buttonShadow;
	public GameObject _GM;
	public bool isPlayerAroundButton;

	public GameObject controledOBJ;
	public GameObject positionA;
	public GameObject positionB;
	public float speed;
	bool TouchControllEnabled;
	bool isMoving;
	Vector3 newPosition;
	public bool isObjectUp;
	void Start () {
		TouchControllEnabled = _GAME_SETTINGS.touchControll;
		newPosition = positionA.transform.position;
	} 

	void Update () {
		if (Input.GetButtonDown ("ButtonDown") && isPlayerAroundButton  && !TouchControllEnabled) {
			// The first press sends the object to positionB, because newPosition starts at
			// positionA.
			if (!isObjectUp) {
				isObjectUp = true;
				newPosition = positionB.transform.position;
				buttonShadow.GetComponent<SpriteRenderer> ().enabled = false;

			} else {
				isObjectUp = false;
				newPosition = positionA.transform.position;
				buttonShadow.GetComponent<SpriteRenderer> ().enabled = true;

			}
		}

		// The easing runs every frame, even with no press, so a new target set mid-move simply
		// redirects the object.
		controledOBJ.transform.position = Vector3.Lerp (controledOBJ.transform.position, newPosition, speed * Time.deltaTime);



	}


	/// <summary>
	/// Presence is tracked by the name toby; enter and exit must both match for the flag to clear.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == "toby") {
			isPlayerAroundButton = true;
		} 
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.name == "toby") {
			isPlayerAroundButton = false;
		} 
	}

}
