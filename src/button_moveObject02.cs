/*
 * Toggles a platform between positionA and positionB when ButtonDown is pressed while toby stands
 * in the trigger. Presses are ignored under touch control. The shadow is hidden while the platform
 * is up and shown while it is down, and the platform eases toward its target every frame.
 */
using UnityEngine;

public class button_moveObject02 : MonoBehaviour {
	public GameObject buttonShadow;
	public GameObject _GM;
	public bool isPlayerAroundButton;

	public GameObject controledObject2;
	public GameObject positionA;
	public GameObject positionB;
	public float speed;
	bool TouchControllEnabled;

	Vector3 newPosition;
	public bool isPlatformUp;

	void Start () {
		TouchControllEnabled = _GAME_SETTINGS.touchControll;
		newPosition = positionA.transform.position;
	} 

	void Update () {
		if (Input.GetButtonDown ("ButtonDown") && isPlayerAroundButton  && !TouchControllEnabled) {
			if (!isPlatformUp) {
				isPlatformUp = true;
				newPosition = positionB.transform.position;
				buttonShadow.GetComponent<SpriteRenderer> ().enabled = false;
					print ("opravit camera shake !!!");
			} else {
				isPlatformUp = false;
				newPosition = positionA.transform.position;
				buttonShadow.GetComponent<SpriteRenderer> ().enabled = true;
				print ("opravit camera shake !!!");
			}
		}
		// Lerp by speed*deltaTime closes a fraction of the remaining distance. With speed 2 at 60
		// fps, that is about 3.3% per frame, so the platform slows and approaches the target
		// without an exact arrival.
		controledObject2.transform.position = Vector3.Lerp (controledObject2.transform.position, newPosition, speed * Time.deltaTime);


	}


	/// <summary>
	/// Only an object named toby sets the flag, so other colliders cannot enable the button.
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
