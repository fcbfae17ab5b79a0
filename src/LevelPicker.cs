/*
 * Shows the DevMenu child only when the game settings enable the level picker. If devMenu is not
 * assigned, the child is found by name.
 */
using UnityEngine;

public class LevelPicker : MonoBehaviour
{
	public GameObject devMenu;
	void Awake ()
	{
		if (devMenu == null) {
			devMenu=transform.Find ("DevMenu").gameObject;
		}
		if (_GAME_SETTINGS.showLevelPicker == true) {
			devMenu.SetActive (true);
		} else {
			devMenu.SetActive (false);
		}
	}
}
