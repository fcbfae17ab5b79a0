/*
 * Shows the puzzle object when ButtonDown is pressed while the player named toby is inside this
 * trigger, and hides it when the player leaves; once the puzzle is destroyed, the null checks skip
 * it.
 */
using UnityEngine;
using Rewired;

public class L06_puzzlePanel : MonoBehaviour
{
	public GameObject puzzle;
	private bool isPlayerAround;

	void Update ()
	{
		if (Input.GetButtonDown ("ButtonDown")  && isPlayerAround && puzzle!=null && !puzzle.activeSelf) {
			puzzle.SetActive (true);			
		}
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby") {
			isPlayerAround = true;
		}
	}

	void OnTriggerExit2D (Collider2D other)
	{
		if (other.name == "toby" && puzzle != null) {
			isPlayerAround = false;
			puzzle.SetActive (false);	
		}
	}
}
