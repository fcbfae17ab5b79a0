/*
 * Runs a one-shot elevator ride from a button the player stands near. A key press in Update, or a
 * left click in touch mode, plays the elevator's "Up" animation, shows the pressed-button shadow
 * and hides the hint. After delay seconds, TurnOnAgain re-arms the button. Trigger enter and exit
 * track whether the player is near and swap the hint sprite, chosen by the control mode read from
 * _GM at Start.
 */
using UnityEngine;

public class Elevator : MonoBehaviour {
	
	public GameObject elevator;
	public GameObject buttonShadow;
	public GameObject hintArrow;
	public GameObject hintTouch;
	public GameObject _GM;
	
	public float delay = 5f;
	
	bool pressedButton;
	/// <summary>
	/// While set, new presses are blocked until TurnOnAgain clears it, so a ride can't restart
	/// mid-animation.
	/// </summary>
	bool isElevatorUp;
	bool TouchControllEnabled;
	public bool isPlayerAroundButton;
	
	void Start(){
		TouchControllEnabled = _GM.GetComponent<ControllType>().TouchControllEnabled;
	}
	
	void Update () {
		if(!TouchControllEnabled && Input.GetButtonDown("ButtonDown") && isElevatorUp == false && isPlayerAroundButton == true){

			buttonShadow.GetComponent<SpriteRenderer>().enabled = true;
			if(!TouchControllEnabled){
				hintArrow.GetComponent<SpriteRenderer>().enabled = false;
			}
			if(TouchControllEnabled){
				hintTouch.GetComponent<SpriteRenderer>().enabled = false;
			}
			isElevatorUp = true;
			elevator.GetComponent<Animation>().Play("Up");
			// Scheduled by name; with delay 5 the button re-arms five seconds after the press.
			Invoke("TurnOnAgain",delay);
		}
	}
	
	void OnLeftClick(){
		if(TouchControllEnabled && isElevatorUp == false && isPlayerAroundButton == true){			
			buttonShadow.GetComponent<SpriteRenderer>().enabled = true;
			if(!TouchControllEnabled){
				hintArrow.GetComponent<SpriteRenderer>().enabled = false;
			}
			if(TouchControllEnabled){
				hintTouch.GetComponent<SpriteRenderer>().enabled = false;
			}
			isElevatorUp = true;
			elevator.GetComponent<Animation>().Play("Up");
			Invoke("TurnOnAgain",delay);
		}
	}
		void TurnOnAgain(){
			// If the player has already walked away, the shadow stays on, matching the state
			// OnTriggerExit2D leaves.
			if(isPlayerAroundButton == true){
				buttonShadow.GetComponent<SpriteRenderer>().enabled = false;
			}
		isElevatorUp = false;
	}
	
	void OnTriggerEnter2D(){
		isPlayerAroundButton = true;
		if(isElevatorUp == false){
			buttonShadow.GetComponent<SpriteRenderer>().enabled = false;
			if(!TouchControllEnabled){
				hintArrow.GetComponent<SpriteRenderer>().enabled = true;
			}
			if(TouchControllEnabled){
				hintTouch.GetComponent<SpriteRenderer>().enabled = true;
			}
		}
	}
	
	void OnTriggerExit2D(){
		isPlayerAroundButton = false;
		buttonShadow.GetComponent<SpriteRenderer>().enabled = true;
		if(!TouchControllEnabled){
			hintArrow.GetComponent<SpriteRenderer>().enabled = false;
		}
		if(TouchControllEnabled){
			hintTouch.GetComponent<SpriteRenderer>().enabled = false;
		}
	}
}
