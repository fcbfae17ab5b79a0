/*
 * Hands any puzzleButton-tagged symbol that enters this trigger to the panel, which wraps it to
 * the top.
 */
using UnityEngine;

public class L18_puzzleMoveTrigger : MonoBehaviour {

	public L18_puzzlePanelController puzzleController;

	void OnTriggerEnter2D(Collider2D other) {
		if(other.CompareTag ("puzzleButton")) {
			puzzleController.MoveZnakToTheTop(other.transform);
		}
	}
}
