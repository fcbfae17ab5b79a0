/*
 * Drives the level-select screen. Awake reads the saved count of unlocked levels, places the hint
 * ring on the highest unlocked button, and makes buttons beyond that count transparent and locked.
 * Update returns to Level00 on a back input and pushes the button at the current position on a use
 * input. It does nothing while UIStateCtr locks key input.
 */
using UnityEngine;
using Rewired;
public class LevelMenu_buttonController : MonoBehaviour
{
	public Transform hintRing;
	public int unlockedLevels;
	public Transform[] buttons;
	#region rewired input controller
	public int playerId;
	private Rewired.Player player;
	#endregion

	public int position = 1;
	bool isMoveToNextAllowed = true;


	void Awake ()
	{
		#region rewired input controller
		player = ReInput.players.GetPlayer(playerId);
		#endregion

		// Defaults to 1 when nothing is saved. The value must lie between 1 and buttons.Length,
		// because position-1 indexes the buttons array.
		unlockedLevels = PlayerPrefs.GetInt ("aa21d725xw7a", 1);

		position = unlockedLevels;

		hintRing.localPosition = buttons [position-1].localPosition;


		Color uncolor = new Color (1, 1, 1, 0f);
		Color colr = new Color (1, 1, 1, 1f);
		for (int i = 0; i < buttons.Length; i++) {
			// Example: with 3 unlocked, indices 0 to 2 stay opaque and unlocked, while index 3 and
			// above get alpha 0 and are locked.
			if (i > unlockedLevels - 1) {
				buttons [i].GetComponent<SpriteRenderer> ().color = uncolor;
				buttons [i].GetComponent<LevelMenu_Button> ().isUnlocked = false;

			} else {
				buttons [i].GetComponent<SpriteRenderer> ().color = colr;
				buttons [i].GetComponent<LevelMenu_Button> ().isUnlocked = true;
			}
		}
			
	}
	void Start ()
	{
	}

	void Update ()
	{
		if (UIStateCtr.IsLockKeyInput) {
			return;
		}
		#region rewired input controller
		if (player.GetButtonDown("Back") || Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("EXIT")) {
		#endregion
			Application.LoadLevel ("Level00");
		}
		#region rewired input controller
		if (player.GetButtonDown("Use") || Input.GetButtonDown("USE") || Input.GetButtonDown("JUMP") || UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("USE") || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || KeyInputCode.GetKeyDown(KeyCode.JoystickButton0) || KeyInputCode.GetKeyDown((KeyCode)10)) {
		#endregion
			// position is 1-based. Pushing a locked button would do nothing, because
			// LevelMenu_Button checks isUnlocked itself.
			buttons [position-1].GetComponent<LevelMenu_Button> ().PushButton ();
		}

	

	}


	void IsMoveAllowedTrue ()
	{
		isMoveToNextAllowed = true;
	}


}
