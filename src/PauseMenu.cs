using UnityEngine;

public class PauseMenu : MonoBehaviour {

	public void PauseGame () {
		Time.timeScale = 0;
	}

	public void UnPauseGame () {
		Time.timeScale = 1;
	}

	public void PauseUnpause () {
		// Any nonzero scale counts as running, so this pauses rather than resets.
		if (Time.timeScale == 0) {
			UnPauseGame ();
		} else {
			PauseGame ();
		}
	}
}
