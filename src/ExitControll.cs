using UnityEngine;

public class ExitControll : MonoBehaviour {

	public GameObject[] exitButtons;

	/// <summary>
	/// Hides the exit-confirm buttons, e.g. when the pause menu is closed.
	/// </summary>
	public void HideButtons () {
		for (int i = 0; i < exitButtons.Length; i++) {
			exitButtons [i].SetActive (false);
		}
	}
}
