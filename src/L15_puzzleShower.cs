/*
 * Shows the puzzle panel when the object named toby enters this trigger, and hides it on exit or
 * through HidePuzzlePanel. Showing moves the panel to local (0,0), sets isPuzzleShowed for
 * L15_puzzleController, turns the listed UI controls off, and disables the player controller and
 * its skeleton audio. Hiding reverses each step and parks the panel at (0,20).
 */
using UnityEngine;

public class L15_puzzleShower : MonoBehaviour {

	public Transform puzzle;
	public bool isPuzzleShowed = false;
	public PlayerControllerTouchLayer toby;
	public GameObject[] UIControls;
	private AudioSource tobyAudio;

	private Vector2 originalPosition;
	private Vector2 onScreenPosition;

	private void Awake ()
	{
		originalPosition = new Vector2 (0.0f, 20.0f);
		onScreenPosition = Vector2.zero;

		if (toby == null) 
			toby = GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer> ();
		
		tobyAudio = toby.transform.Find ("skeleton").GetComponent<AudioSource> ();
	}

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby") {
			SetUIControls (false);
			puzzle.localPosition = onScreenPosition;
			isPuzzleShowed = true;
			toby.enabled = false;
			tobyAudio.enabled = false;
		}
	}

	private void OnTriggerExit2D (Collider2D other)
	{
		if (other.name == "toby") {
			SetUIControls (true);
			puzzle.localPosition = originalPosition;
			isPuzzleShowed = false;
			toby.enabled = true;
			tobyAudio.enabled = true;
		}
	}

	public void HidePuzzlePanel ()
	{
		SetUIControls (true);
		puzzle.localPosition = originalPosition;
		isPuzzleShowed = false;
		toby.enabled = true;
		tobyAudio.enabled = true;
	}

	private void SetUIControls (bool setOn)
	{
		if (UIControls.Length == 0) return;
		for (int i = 0; i < UIControls.Length; ++i) {
			UIControls [i].SetActive (setOn);
		}
	}
}
