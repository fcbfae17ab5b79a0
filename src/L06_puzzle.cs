/*
 * Runs a button-sequence puzzle. Each press arrives as a name string through pushedButton and
 * toggles that button's tint. The press then opens one more cover, solves the puzzle, or after a
 * short delay resets every cover and button. The numbers 1, 4, 6, 11, 14 and 21 open covers 6 down
 * to 1, and each widens how far the hint cursor in puzzleWhiteHintControl may travel; 24 solves
 * it. Update eases each cover toward its open or closed position from the isCoversOpened flags. On
 * success the player is re-enabled and the gate opens after 0.4 s, then the puzzle destroys itself
 * after 0.5 s.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class L06_puzzle : MonoBehaviour
{
	public GameObject[] buttons;
	/// <summary>
	/// Parallel to buttons: index n-1 holds whether the button named n is currently darkened.
	/// </summary>
	public bool[] isButtonsPushed;
	public GameObject[] covers;
	/// <summary>
	/// Index i drives covers[i+1] in ClosingCovers, so covers needs at least seven entries and
	/// covers[0] is never moved; OpenCover(n) sets index n-1.
	/// </summary>
	public bool[] isCoversOpened;
	public bool isCombinationOK;
	public GameObject gateToOpen;
	private Color originalButtonColor;
	private Color pushedColor;
	/// <summary>
	/// Local positions the covers ease toward; a closed cover sits 1.2 units left of its open spot.
	/// </summary>
	private Vector2 originalCoverPosition;
	private Vector2 openedCoverPosition;
	private CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay , camShakeStrength , camShakeDrag;
	public float coverSpeed = 1f;
	public BoxCollider2D miniPuzzlePanelTrigger;
	public PlayerControllerTouchLayer toby;
	private AudioSource tobyAudio;
	private Animator tobyAnim;
	public L06_puzzleController puzzleWhiteHintControl;
	public AudioClip puzzleCover;
	public AudioClip puzzleSolved;
	public GameObject UIcontrols;

	void Awake ()
	{
		if (toby == null) {
			toby =  GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer>();
		}
		tobyAudio = toby.transform.Find ("skeleton").GetComponent< AudioSource> ();
		tobyAnim = toby.transform.Find ("skeleton").GetComponent< Animator> ();
	}

	void Start ()
	{
		// Every button is assumed to start with button 0's tint, which CloseAllCovers later
		// restores to all of them.
		originalButtonColor = buttons [0].GetComponent<SpriteRenderer> ().color;		
		pushedColor = new Color (0.3f, 0.3f, 0.3f, 1f);
		originalCoverPosition = new Vector2 (-1.2f, 0f);
		openedCoverPosition = new Vector2 (0f, 0f);
		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();
	}

	void Update ()
	{
		ClosingCovers ();
	}

	/// <summary>
	/// Called via SendMessage with the pressed button's GameObject name, which must parse to a
	/// number from 1 to buttons.Length because it indexes the arrays after subtracting 1. Only the
	/// number is checked here, not which presses came before.
	/// </summary>
	public void pushedButton (string buttonName)
	{
		int buttonNum;
		int.TryParse (buttonName, out buttonNum);
		print (buttonNum);
		ButtonDarken (buttonNum);
		// Each accepted number opens one cover and raises the cursor's upper position by 4; for
		// example, after button 4 the cursor may range over positions 1 to 9.
		if (buttonNum == 1) {
			OpenCover (6);
			puzzleWhiteHintControl.maxPositionNum = 5;
		} else if (buttonNum == 4) {
			OpenCover (5);
			puzzleWhiteHintControl.maxPositionNum = 9;
		} else if (buttonNum == 6) {
			OpenCover (4);
			puzzleWhiteHintControl.maxPositionNum = 13;
		} else if (buttonNum == 11) {
			OpenCover (3);
			puzzleWhiteHintControl.maxPositionNum = 17;
		} else if (buttonNum == 14) {
			OpenCover (2);
			puzzleWhiteHintControl.maxPositionNum = 21;
		} else if (buttonNum == 21) {
			OpenCover (1);
			puzzleWhiteHintControl.maxPositionNum = 25;
		} else if (buttonNum == 24) {
			PuzzleOK ();
		} else {
			Invoke ("CloseAllCovers", 0.3f);
		}
	}

	private void OpenCover (int coverNumber)
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().clip = puzzleCover;
			GetComponent<AudioSource> ().Play ();
		}
		// Only the flag is set here; ClosingCovers moves the cover over the following frames.
		isCoversOpened [coverNumber - 1] = true;
	}

	private void CloseAllCovers ()
	{
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().clip = puzzleCover;
			GetComponent<AudioSource> ().Play ();
		}
		// Shrinks the cursor range to position 1 alone, matching the all-closed state; the
		// controller clamps a cursor left beyond it.
		puzzleWhiteHintControl.maxPositionNum = 1;
		for (int i = 0; i < isCoversOpened.Length; i++) {
			isCoversOpened [i] = false;
		}
		for (int i = 0; i < buttons.Length; i++) {
			// Assumes isButtonsPushed is at least as long as buttons.
			isButtonsPushed [i] = false;
			buttons [i].GetComponent<SpriteRenderer> ().color = originalButtonColor;
		}
	}

	private void PuzzleOK ()
	{		
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().clip = puzzleSolved;
			GetComponent<AudioSource> ().Play ();
		}
		SetUIControls (true);
		isCombinationOK = true;
		print ("puzzleOK");
		// OpenDoor fires 0.1 s before destruction, because Invokes pending on a destroyed object
		// never run.
		Invoke ("OpenDoor", 0.4f);
		Invoke ("DestroyPuzzle", 0.5f);
	}

	void OpenDoor ()
	{
		// Disables the trigger that shows the panel and re-enables the player controller and its
		// audio so normal play resumes.
		miniPuzzlePanelTrigger.enabled = false;
		toby.enabled = true;
		tobyAudio.enabled = true;
		gateToOpen.SendMessage ("OpenDoor");
		if (camShake) {
			cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);
		}
	}

	void DestroyPuzzle ()
	{
		Destroy (gameObject);
	}

	/// <summary>
	/// Each frame every cover moves at most coverSpeed units per second toward its target, so with
	/// coverSpeed 1 a full 1.2-unit slide takes 1.2 s. Flags 0 to 5 drive covers 1 to 6.
	/// </summary>
	private void ClosingCovers ()
	{
		if (!isCoversOpened [0]) {
			covers [1].transform.localPosition = Vector2.MoveTowards (covers [1].transform.localPosition, originalCoverPosition, coverSpeed * Time.deltaTime);
		} else if (isCoversOpened [0]) {
			covers [1].transform.localPosition = Vector2.MoveTowards (covers [1].transform.localPosition, openedCoverPosition, coverSpeed * Time.deltaTime);
		}

		if (!isCoversOpened [1]) {
			covers [2].transform.localPosition = Vector2.MoveTowards (covers [2].transform.localPosition, originalCoverPosition, coverSpeed * Time.deltaTime);
		} else if (isCoversOpened [1]) {
			covers [2].transform.localPosition = Vector2.MoveTowards (covers [2].transform.localPosition, openedCoverPosition, coverSpeed * Time.deltaTime);
		}

		if (!isCoversOpened [2]) {
			covers [3].transform.localPosition = Vector2.MoveTowards (covers [3].transform.localPosition, originalCoverPosition, coverSpeed * Time.deltaTime);
		} else if (isCoversOpened [2]) {
			covers [3].transform.localPosition = Vector2.MoveTowards (covers [3].transform.localPosition, openedCoverPosition, coverSpeed * Time.deltaTime);
		}

		if (!isCoversOpened [3]) {
			covers [4].transform.localPosition = Vector2.MoveTowards (covers [4].transform.localPosition, originalCoverPosition, coverSpeed * Time.deltaTime);
		} else if (isCoversOpened [3]) {
			covers [4].transform.localPosition = Vector2.MoveTowards (covers [4].transform.localPosition, openedCoverPosition, coverSpeed * Time.deltaTime);
		}

		if (!isCoversOpened [4]) {
			covers [5].transform.localPosition = Vector2.MoveTowards (covers [5].transform.localPosition, originalCoverPosition, coverSpeed * Time.deltaTime);
		} else if (isCoversOpened [4]) {
			covers [5].transform.localPosition = Vector2.MoveTowards (covers [5].transform.localPosition, openedCoverPosition, coverSpeed * Time.deltaTime);
		}

		if (!isCoversOpened [5]) {
			covers [6].transform.localPosition = Vector2.MoveTowards (covers [6].transform.localPosition, originalCoverPosition, coverSpeed * Time.deltaTime);
		} else if (isCoversOpened [5]) {
			covers [6].transform.localPosition = Vector2.MoveTowards (covers [6].transform.localPosition, openedCoverPosition, coverSpeed * Time.deltaTime);
		}
	}

	private void ButtonDarken (int buttonNumber)
	{
		// Toggles, so a second press on a darkened button restores its original tint.
		if (!isButtonsPushed [buttonNumber - 1]) {
			isButtonsPushed [buttonNumber - 1] = true;
			buttons [buttonNumber - 1].GetComponent<SpriteRenderer> ().color = pushedColor;			
		}
		else if (isButtonsPushed [buttonNumber - 1]) {
			isButtonsPushed [buttonNumber - 1] = false;
			buttons [buttonNumber - 1].GetComponent<SpriteRenderer> ().color = originalButtonColor;
		}
	}

	void SetUIControls (bool setOn)
	{
		print ("SetUIControls: " + setOn);
		UIcontrols.SetActive (setOn);
	}
}
