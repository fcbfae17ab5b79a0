/*
 * Plays this button's own sound if it has one, then forwards a mouse click or a controller-driven
 * PushButton call to the puzzle controller as pushedButton carrying this object's name.
 */
using UnityEngine;

public class L06_puzzleButton : MonoBehaviour
{
	public GameObject puzzleController;

	void OnLeftClick ()
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().Play ();
		}
		puzzleController.SendMessage ("pushedButton", gameObject.name);
	}

	public void PushButton ()
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().Play ();
		}
		puzzleController.SendMessage ("pushedButton", gameObject.name);
	}
}
