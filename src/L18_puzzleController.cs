/*
 * Lets a player work the puzzle without clicking, while the puzzle is shown and
 * _GM.TouchControllEnabled holds. Horizontal input from Rewired or Unity's Input moves a white
 * hint across buttons, Use presses the highlighted button and Jump closes the puzzle. The hint's
 * SpriteRenderer is shown only if _GAME_SETTINGS.touchControll was set at Awake.
 */
using UnityEngine;
using Rewired;

public class L18_puzzleController : MonoBehaviour {
	
	public ControllType _GM;
	public Transform whiteHint;
	public Transform[] buttons;
	public L18_puzzleShowController puzzle;
	public int playerId;
	/// <summary>
	/// One-based slot index, so slot n is buttons[n - 1].
	/// </summary>
	public int positionNum = 1;
	private Player player;
	/// <summary>
	/// Input is ignored until this falls below zero, so nothing registers during the first second.
	/// Each accepted action sets it to 0.2, which also blocks every later check in the same frame.
	/// </summary>
	private float delayTimer = 1f;

	void Awake() {
		player = ReInput.players.GetPlayer(playerId);
		SpriteRenderer sprtWhiteHint = whiteHint.GetComponent<SpriteRenderer>();
		if (_GAME_SETTINGS.touchControll == true) {
			sprtWhiteHint.enabled = true;
		} else {
			sprtWhiteHint.enabled = false;
		}
	}


	void Update () {
		delayTimer -= Time.deltaTime;
		MoveHint();
	}


	void MoveHint() {    
		if (puzzle.isPuzzleVisible && _GM.TouchControllEnabled) {
			// controll
			if ((player.GetButtonDown("Use")) && (delayTimer < 0)) {
				delayTimer = 0.2f;
				PushButton();
			} else if ((Input.GetButtonDown("USE")) && (delayTimer < 0)) {
				delayTimer = 0.2f;
				PushButton();
			} else if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("USE")  && (delayTimer < 0)) {
				delayTimer = 0.2f;
				PushButton();
			}

			if ((player.GetAxisRaw("Move Horizontal") < -0.5)  && (delayTimer < 0)) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().Play();
				}
				// Wraps left from the first slot to the last; with three buttons, slot 1 goes to
				// 3.
				if (positionNum == 1) {
					positionNum = buttons.Length;
				} else {
					positionNum -= 1;
				}
			}

			if ((player.GetAxisRaw("Move Horizontal") > 0.5)  && (delayTimer < 0)) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().Play();
				}
				// Wraps right from the last slot back to 1.
				if (positionNum == buttons.Length) {
					positionNum = 1;
				} else {
					positionNum += 1;
				}
			}

			if ((Input.GetAxisRaw("Horizontal") < -0.5) && (delayTimer < 0)) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().Play();
				}
				if (positionNum == 1) {
					positionNum = buttons.Length;
				} else {
					positionNum -= 1;
				}
			}

			if ((Input.GetAxisRaw("Horizontal") > 0.5) && (delayTimer < 0)) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource>() != null) {
					GetComponent<AudioSource>().Play();
				}
				if (positionNum == buttons.Length) {
					positionNum = 1;
				} else {
					positionNum += 1;
				}
			}


			if (player.GetButtonDown("Jump")) {
				print("close Puzzle");
				puzzle.HidePuzzle();

			} else if (Input.GetButtonDown("JUMP")) {
				print("close Puzzle");
				puzzle.HidePuzzle();
			}


			whiteHint.position = buttons[positionNum - 1].transform.position;

			// The first two slots get a larger hint than the rest.
			if (positionNum == 1 || positionNum == 2) {
				whiteHint.localScale = new Vector3(1.1f, 1.1f, 1.1f);
			} else {
				whiteHint.localScale = new Vector3(0.7f, 0.7f, 0.7f);
			}
		}
	}

	void PushButton() {
		// Forwards the press to whichever of these three button components the highlighted object
		// carries, checked in this order. An object with none of them ignores the press.
		if (buttons[positionNum - 1].gameObject.GetComponent<L18_buttons0102Controller>() != null) {
			buttons[positionNum - 1].gameObject.GetComponent<L18_buttons0102Controller>().PushButton();
		} else if (buttons[positionNum - 1].gameObject.GetComponent<L18_button3Controller>() != null) {
			buttons[positionNum - 1].gameObject.GetComponent<L18_button3Controller>().PushButton();
		} else if ( buttons[positionNum - 1].gameObject.GetComponent<L18_puzzlePushTrigger>() != null) {
			buttons[positionNum - 1].gameObject.GetComponent<L18_puzzlePushTrigger>().PushButton();
		}
	}
}
