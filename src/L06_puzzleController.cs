/*
 * Moves a highlight over the puzzle's buttons with gamepad or keyboard input while the puzzle is
 * shown, and presses whichever button it sits on. positionNum is a 1-based index into buttons,
 * wrapped between 1 and maxPositionNum; L06_puzzle raises that maximum as covers open and resets
 * it to 1 on failure. Left and right steps are rate-limited by delayTimer, Use-style buttons
 * press, and Back or Jump hide the puzzle.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class L06_puzzleController : MonoBehaviour
{
	public ControllType _GM;

	public Transform whiteHint;
	public int positionNum = 1;
	public int maxPositionNum =1;
	/// <summary>
	/// Counts down every frame, and a step is allowed only once it is below zero. Each step resets
	/// it to 0.2 s, allowing about five steps per second; the first step waits roughly 1 s after
	/// load.
	/// </summary>
	private float delayTimer = 1f;
	public Transform[] buttons;
	public L18_puzzleShowController puzzle;
	public AudioClip puzzleShow;
	public AudioClip buttonSwitch;
	public AudioClip buttonPush;

	public int playerId;
	private Rewired.Player player;


	void Awake ()
	{
		player = Rewired.ReInput.players.GetPlayer (playerId);
		SpriteRenderer whiteHintSprite = whiteHint.GetComponent<SpriteRenderer> ();
		// The highlight sprite is drawn only under touch control, though it is still moved either
		// way.
		if (!_GAME_SETTINGS.touchControll) {
			whiteHintSprite.enabled = false;
		} else {
			whiteHintSprite.enabled = true;
		}
	}

	void Update ()
	{
		delayTimer -= Time.deltaTime;
		MoveHint ();
	}

	void MoveHint ()
	{
		if (puzzle.isPuzzleVisible && _GM.TouchControllEnabled) {
			// Four input sources can press; the else-if chain allows at most one press per frame.
			if (player.GetButtonDown ("Use")) {
				PushButton ();
			} else if (Input.GetButtonDown ("USE")) {
				PushButton ();
			} else if (CrossPlatformInputManager.GetButtonDown ("USE")) {
				PushButton ();			
			} else if (Input.GetKeyDown (KeyCode.JoystickButton2)) {
				PushButton ();			
			}

			if (player.GetAxisRaw ("Move Horizontal") < -0.5f && delayTimer < 0) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = buttonSwitch;
					GetComponent<AudioSource> ().Play ();
				}
				// Wraps around: stepping left from 1 jumps to maxPositionNum, for example from 1
				// to 9 when the maximum is 9.
				if (positionNum == 1) {
					positionNum = maxPositionNum;
				} else {
					positionNum--;
				}
			}
			// Both the Rewired axis and the legacy axis below are read in the same frame, but the
			// delayTimer set by whichever fires first blocks the other.
			if (player.GetAxisRaw ("Move Horizontal") > 0.5f && delayTimer < 0) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = buttonSwitch;
					GetComponent<AudioSource> ().Play ();
				}
				if (positionNum == maxPositionNum) {
					positionNum = 1;
				} else {
					positionNum++;
				}
			}
			// Pulls the cursor back to 1 when maxPositionNum has shrunk beneath it, as after a
			// failed sequence.
			if (positionNum > maxPositionNum) {
				positionNum = 1;
			}
			if (player.GetButtonDown ("Back")) {
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = puzzleShow;
					GetComponent<AudioSource> ().Play ();
				}
				print ("close Puzzle");
				puzzle.HidePuzzle ();
			} else  if (player.GetButtonDown ("Jump")) {
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = puzzleShow;
					GetComponent<AudioSource> ().Play ();
				}
				print ("close Puzzle");
				puzzle.HidePuzzle ();
			}

			if (Input.GetAxisRaw ("Horizontal") < -0.5f && delayTimer < 0) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = buttonSwitch;
					GetComponent<AudioSource> ().Play ();
				}
				if (positionNum == 1) {
					positionNum = maxPositionNum;
				} else {
					positionNum--;
				}
			}
			if (Input.GetAxisRaw ("Horizontal") > 0.5f && delayTimer < 0) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = buttonSwitch;
					GetComponent<AudioSource> ().Play ();
				}
				if (positionNum == maxPositionNum) {
					positionNum = 1;
				} else {
					positionNum++;
				}
			}
			if (positionNum > maxPositionNum) {
				positionNum = 1;
			}
			if (Input.GetButtonDown ("JUMP")) {
				if (GetComponent<AudioSource> () != null) {
					GetComponent<AudioSource> ().clip = puzzleShow;
					GetComponent<AudioSource> ().Play ();
				}
				print ("close Puzzle");
				puzzle.HidePuzzle ();
			}
			// positionNum must stay within 1 to buttons.Length for this lookup.
			whiteHint.position = buttons [positionNum - 1].transform.position;
			if (positionNum == 1 || positionNum == 2) {
				whiteHint.localScale = new Vector3 (1.2f, 1.2f, 1.2f);
			} else {
				whiteHint.localScale = new Vector3 (0.8f, 0.8f, 0.8f);			
			}
		}
	}

	/// <summary>
	/// Plays the push sound, then passes the press to the first of three button components found on
	/// the highlighted object, checked in this order. An object with none of them only plays the
	/// sound.
	/// </summary>
	void PushButton ()
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().clip = buttonPush;
			GetComponent<AudioSource> ().Play ();
		}
		if (buttons [positionNum - 1].gameObject.GetComponent<L06_puzzleButton> () != null) {
			buttons [positionNum - 1].gameObject.GetComponent<L06_puzzleButton> ().PushButton ();
		} else if (buttons [positionNum - 1].gameObject.GetComponent<L18_button3Controller> () != null) {
			buttons [positionNum - 1].gameObject.GetComponent<L18_button3Controller> ().PushButton ();
		} else if (buttons [positionNum - 1].gameObject.GetComponent<L18_puzzlePushTrigger> () != null) {
			buttons [positionNum - 1].gameObject.GetComponent<L18_puzzlePushTrigger> ().PushButton ();
		}
	}
}
