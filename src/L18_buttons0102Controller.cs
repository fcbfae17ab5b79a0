/*
 * Drives the two dial buttons, and the GameObject's name picks the action. button01 advances dial
 * 1 on the panel and steps the crystal sideways, while button02 advances dial 2 and tilts the
 * crystal. Clicks and keyboard presses run the same code.
 */
using UnityEngine;

public class L18_buttons0102Controller : MonoBehaviour {
    public L18_puzzlePanelController puzzleController;
    public L18_puzzleKrystalController crystal;

	private bool isClickable;
	private float delayTimer = 0.5f;


	void OnLeftClick() {
		if ( isClickable == true) {
			if (GetComponent<AudioSource>() != null) {
				GetComponent<AudioSource>().Play();
			}
			isClickable = false;
			// Any other name still plays the sound and uses up the click, but changes nothing.
			if (gameObject.name == "button01") {
				puzzleController.ChangeButtonPosition(1);
				crystal.MoveCrystal();
			} else if (gameObject.name == "button02") {
				puzzleController.ChangeButtonPosition(2);
				crystal.RotateCrystal();
			}
		}
	}

// public
	public void PushButton() {
		if ( isClickable == true) {
			if (GetComponent<AudioSource>() != null) {
				GetComponent<AudioSource>().Play();
			}
			isClickable = false;
			if (gameObject.name == "button01") {
				puzzleController.ChangeButtonPosition(1);
				crystal.MoveCrystal();
			} else if (gameObject.name == "button02") {
				puzzleController.ChangeButtonPosition(2);
				crystal.RotateCrystal();
			}
		}
	}
//.


	void Update() {
		    // Sets isClickable again about every half second.
		    delayTimer -= Time.deltaTime;
		    if (delayTimer < 0) {
				delayTimer = 0.5f;
				isClickable = true;
			}
	}
}
