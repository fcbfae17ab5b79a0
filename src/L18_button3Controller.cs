/*
 * Runs the puzzle's confirm button, which can be clicked or pressed from L18_puzzleController, and
 * reads the panel's isCombinationOK. A correct combination flashes trueColor, plays puzzleSolved,
 * hides the puzzle after one second and starts the elevator after two. A wrong one flashes
 * falseColor and plays pushButton.
 */
using UnityEngine;

public class L18_button3Controller : MonoBehaviour {

	public L18_puzzlePanelController puzzleController;
	public L18_puzzleShowController puzzleShowController;
	public L18_elevatorController elevatorController;
	public Color falseColor;
	public Color trueColor;
	public Color origColor;
	public AudioClip puzzleSolved;
	public AudioClip pushButton;

	private SpriteRenderer sprt;
	private bool isClickable;
	/// <summary>
	/// Counts down every frame and sets isClickable again whenever it drops below zero, so after a
	/// press the button accepts input again within about half a second.
	/// </summary>
	private float delayTimer = 0.5f;


	void Awake() {
		sprt = GetComponent<SpriteRenderer>();
	}


	void Update() {
		delayTimer -= Time.deltaTime;
		if (delayTimer < 0) {
			delayTimer = 0.5f;
			isClickable = true;
		}
	}


	void OnLeftClick() {
		if ( isClickable == true) {
			if (GetComponent<AudioSource>() != null) {
				GetComponent<AudioSource>().Play();
			}
			isClickable = false;
			if ( puzzleController.isCombinationOK == true) {
				print("pushTheButton");
				sprt.color = trueColor;
				// Invoke finds methods by their string name, so renaming ReturnColor, HidePuzzle
				// or RunElevator silently stops these delayed steps. The colour reverts at 0.4 s,
				// the puzzle hides at 1 s and the elevator moves at 2 s.
				Invoke("ReturnColor", 0.4f);
				Invoke("HidePuzzle", 1f);
				Invoke("RunElevator", 2f);
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().clip = puzzleSolved;
					GetComponent<AudioSource>().Play();
				}
			} else {
				sprt.color = falseColor;
				Invoke("ReturnColor", 0.4f);
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().clip = pushButton;
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}


// public
	public void PushButton() {
		// Runs the same sequence as OnLeftClick, for when the keyboard selector presses this
		// button.
		if ( isClickable == true) {
			if (GetComponent<AudioSource>() != null) {
				GetComponent<AudioSource>().Play();
			}
			isClickable = false;
			if ( puzzleController.isCombinationOK == true) {
				print("pushTheButton");
				sprt.color = trueColor;
				Invoke("ReturnColor", 0.4f);
				Invoke("HidePuzzle", 1f);
				Invoke("RunElevator", 2f);
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().clip = puzzleSolved;
					GetComponent<AudioSource>().Play();
				}
			} else {
				sprt.color = falseColor;
				Invoke("ReturnColor", 0.4f);
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().clip = pushButton;
					GetComponent<AudioSource>().Play();
				}
			}
		}
	}
//.


	void RunElevator() {
		elevatorController.MoveElevator();
	}


	void HidePuzzle() {
		puzzleShowController.HidePuzzle();
	}

	void ReturnColor() {
		sprt.color = origColor;
	}
}
