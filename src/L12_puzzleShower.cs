using UnityEngine;

/// <summary>
/// The level 12 knob panel: ShowPuzzlePanel (sent by L12_puzzleMiniPanel) moves it on screen and
/// freezes the hero; HidePuzzlePanel undoes both. Turning every knob to its wanted position solves
/// it, hides the panel and sends the messages.
/// </summary>
public class L12_puzzleShower : MonoBehaviour {

	public Transform puzzle;
	public bool isPuzzleShowed = false;
	public PlayerControllerTouchLayer toby;
	public GameObject[] UIControls;
	private AudioSource tobyAudio;

	public L12_puzzleButtonClick[] buttons;
	public int[] wantedPositions;

	public GameObject[] objectsToSendMessage;
	public string[] messagesToSend;

	private Vector2 originalPosition;
	private Vector2 onScreenPosition;

	private void Awake ()
	{
		// The panel starts off screen; shown means it sits at local zero.
		originalPosition = puzzle.localPosition;
		onScreenPosition = Vector2.zero;

		if (toby == null) 
			toby = GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer> ();
		
		tobyAudio = toby.transform.Find ("skeleton").GetComponent<AudioSource> ();
	}

	public void ShowPuzzlePanel ()
	{
		SetUIControls (false);
		puzzle.localPosition = onScreenPosition;
		isPuzzleShowed = true;
		toby.enabled = false;
		tobyAudio.enabled = false;
	}

	public void HidePuzzlePanel ()
	{
		SetUIControls (true);
		puzzle.localPosition = originalPosition;
		isPuzzleShowed = false;
		toby.enabled = true;
		tobyAudio.enabled = true;
	}

	/// <summary>
	/// Called by each knob after it turns; knob i must stand at wantedPositions[i].
	/// </summary>
	public void CombinationCheck ()
	{
		for (int i = 0; i < buttons.Length; ++i) {
			if (buttons [i].actualPosition != wantedPositions [i]) return;
		}

		HidePuzzlePanel ();
		for (int i = 0; i < messagesToSend.Length; ++i) {
			objectsToSendMessage [i].SendMessage (messagesToSend [i]);
		}
	}

	private void SetUIControls (bool setOn)
	{
		for (int i = 0; i < UIControls.Length; ++i) {
			UIControls [i].SetActive (setOn);
		}
	}
}
