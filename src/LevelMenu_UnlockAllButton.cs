/*
 * Shows the unlock and reset buttons only when the game settings allow it. The handlers store 21
 * or 1 as the unlocked-level count that LevelMenu_buttonController reads, then reload Level_Select
 * so the new count takes effect.
 */
using UnityEngine;

public class LevelMenu_UnlockAllButton : MonoBehaviour
{
	
	public GameObject unlockAllLevelsButton;
	public GameObject resetAllLevelsButton;
	void Awake(){
		unlockAllLevelsButton.SetActive(_GAME_SETTINGS.showUnlockAllLevelsButton);
		resetAllLevelsButton.SetActive(_GAME_SETTINGS.showUnlockAllLevelsButton);
	}


	public void UnlockAllLevels ()
	{
		PlayerPrefs.SetInt ("aa21d725xw7a", 21);
		Application.LoadLevel ("Level_Select");
	}


	public void ResetAllLevels ()
	{
		PlayerPrefs.SetInt ("aa21d725xw7a", 1);
		Application.LoadLevel ("Level_Select");
	}
}
