/*
 * Moves a selection cursor over the puzzle panel's buttons with keyboard or gamepad. It only acts
 * while the L15_puzzleShower reports the panel shown and _GM.TouchControllEnabled is true. The
 * horizontal axes move a 1-based cursor, positionNum, around the buttons array with wraparound,
 * and whiteHint is placed on the selected button. Use forwards a press to that button, and Jump
 * hides the panel. One shared delayTimer limits moves and presses together.
 */
using UnityEngine;

public class L15_puzzleController : MonoBehaviour {

	public ControllType _GM;
	
	public Transform whiteHint;

	public Transform[] buttons;

	public L15_puzzleShower puzzle;

	public int positionNum = 1;

	/// <summary>
	/// Counted down every frame, so starting at 1.0 blocks moves and presses for about the first
	/// second.
	/// </summary>
	private float delayTimer = 1.0f;

	private void Awake ()
	{
		player = Rewired.ReInput.players.GetPlayer (playerId);
		// The hint sprite is shown only when _GAME_SETTINGS.touchControll is set.
		var whiteHintSpriteRenderer = whiteHint.GetComponent<SpriteRenderer>();
		if (!_GAME_SETTINGS.touchControll)
		{
			whiteHintSpriteRenderer.enabled = false;
		}
		else
		{
			whiteHintSpriteRenderer.enabled = true;
		}
	}

	private void Update ()
	{
		MoveHint ();
		
		delayTimer -= Time.deltaTime;
	}

	private void MoveHint ()
	{
		if (puzzle.isPuzzleShowed && _GM.TouchControllEnabled) 
		{
			if (player.GetButtonDown ("Use"))
				PushButton ();
			else if (Input.GetButtonDown ("USE"))
				PushButton ();
			else if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown ("USE"))  // touch
				PushButton ();

			// The Rewired axis and the Unity Horizontal axis are checked in separate blocks. A
			// move resets delayTimer to 0.2, so the second block cannot move again in the same
			// frame. Example with 4 buttons: left at 1 wraps to 4, and right at 4 wraps to 1.
			if (player.GetAxisRaw ("Move Horizontal") < -0.5f && delayTimer < 0.0f) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) GetComponent<AudioSource> ().Play ();
				if (positionNum == 1)
					positionNum = buttons.Length;
				else
					positionNum--;
			} else if (player.GetAxisRaw ("Move Horizontal") > 0.5f && delayTimer < 0.0f) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) GetComponent<AudioSource> ().Play ();
				if (positionNum == buttons.Length)
					positionNum = 1;
				else
					positionNum++;
			}

			if (Input.GetAxisRaw ("Horizontal") < -0.5f && delayTimer < 0.0f) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) GetComponent<AudioSource> ().Play ();
				if (positionNum == 1)
					positionNum = buttons.Length;
				else
					positionNum--;
			} else if (Input.GetAxisRaw ("Horizontal") > 0.5f && delayTimer < 0.0f) {
				delayTimer = 0.2f;
				if (GetComponent<AudioSource> () != null) GetComponent<AudioSource> ().Play ();
				if (positionNum == buttons.Length)
					positionNum = 1;
				else
					positionNum++;
			}

			// HidePuzzlePanel clears isPuzzleShowed, so this method stops acting from the next
			// frame. The hint is still placed below in this call.
			if (player.GetButtonDown ("Jump")) {
				print ("close Puzzle");
				puzzle.HidePuzzlePanel ();
			} else if (Input.GetButtonDown ("JUMP")) {
				print ("close Puzzle");
				puzzle.HidePuzzlePanel ();
			}

			// positionNum is 1-based and must stay within 1..buttons.Length to index the array.
			whiteHint.position = (buttons [positionNum - 1]).transform.position;

			// The third button gets a smaller hint than the others.
			if (positionNum == 3)
				whiteHint.localScale = new Vector3 (0.4f, 0.4f, 0.4f);
			else
				whiteHint.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
		}
	}

	private void PushButton ()
	{
		// A press within 0.2 s of a move or another press is dropped.
		if (delayTimer > 0.0f) return;

		delayTimer = 0.2f;

		// L15_puzzlePosuvnik is tried first and L15_puzzleKolecko second. A button with neither
		// does nothing.
		if ((buttons [positionNum - 1]).gameObject.GetComponent<L15_puzzlePosuvnik> () != null) {
			(buttons [positionNum - 1]).gameObject.GetComponent<L15_puzzlePosuvnik> ().PushButton ();
		} else if ((buttons [positionNum - 1]).gameObject.GetComponent<L15_puzzleKolecko> () != null) {
			(buttons [positionNum - 1]).gameObject.GetComponent<L15_puzzleKolecko> ().PushButton ();
		}
	}

	public int playerId = 0; // The Rewired player id of this character
	private Rewired.Player player; // The Rewired Player
}
