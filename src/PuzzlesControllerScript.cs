/*
 * Shows a plant sprite and a puzzle panel with eight toggle buttons according to two public flags,
 * which are re-applied to the renderers every frame. Mouse clicks toggle each button's pressed
 * state. A click is resolved by a zero-length 2D raycast at the mouse's world position, and the
 * name of the hit object chooses the button. Clicks count only while the panel flag is set. A
 * pressed button is tinted dark grey, and releasing it restores the colour button1 had at Start.
 */
using UnityEngine;

public class PuzzlesControllerScript : MonoBehaviour
{
	public GameObject bigPlant;
    public GameObject puzzle_Panel;
	public bool isBigPlantVisible;
	public bool isPuzzle_PanelVisible;


	public GameObject button1;
	public GameObject button2;
	public GameObject button3;
	public GameObject button4;
	public GameObject button5;
	public GameObject button6;
	public GameObject button7;
	public GameObject button8;

	/// <summary>
	/// Cached once in Start, so all eight button objects must have a SpriteRenderer at that time.
	/// </summary>
	private SpriteRenderer rendButton1;
	private SpriteRenderer rendButton2;
	private SpriteRenderer rendButton3;
	private SpriteRenderer rendButton4;
	private SpriteRenderer rendButton5;
	private SpriteRenderer rendButton6;
	private SpriteRenderer rendButton7;
	private SpriteRenderer rendButton8;

	/// <summary>
	/// Pressed state of each button. It flips on every click that hits that button.
	/// </summary>
	private bool isPanelButton1;
	private bool isPanelButton2;
	private bool isPanelButton3;
	private bool isPanelButton4;
	private bool isPanelButton5;
	private bool isPanelButton6;
	private bool isPanelButton7;
	private bool isPanelButton8;

	/// <summary>
	/// One colour is shared by all eight buttons, so each one returns to button1's starting tint
	/// when released.
	/// </summary>
	private Color originalButtonColor;

    void Start()
	{
		rendButton1 = button1.GetComponent<SpriteRenderer>();
		rendButton2 = button2.GetComponent<SpriteRenderer>();
		rendButton3 = button3.GetComponent<SpriteRenderer>();
		rendButton4 = button4.GetComponent<SpriteRenderer>();
		rendButton5 = button5.GetComponent<SpriteRenderer>();
		rendButton6 = button6.GetComponent<SpriteRenderer>();
		rendButton7 = button7.GetComponent<SpriteRenderer>();
		rendButton8 = button8.GetComponent<SpriteRenderer>();

		originalButtonColor = rendButton1.color;
    }

	void Update()
	{
		#region VISIBILITY

		// These are assigned every frame, so enabling or disabling these renderers anywhere else
		// lasts only until the next Update. The two flags decide what is shown.
		bigPlant.GetComponent<SpriteRenderer>().enabled = isBigPlantVisible;
		puzzle_Panel.GetComponent<SpriteRenderer>().enabled = isPuzzle_PanelVisible;
		rendButton1.enabled = isPuzzle_PanelVisible;
		rendButton2.enabled = isPuzzle_PanelVisible;
		rendButton3.enabled = isPuzzle_PanelVisible;
		rendButton4.enabled = isPuzzle_PanelVisible;
		rendButton5.enabled = isPuzzle_PanelVisible;
		rendButton6.enabled = isPuzzle_PanelVisible;
		rendButton7.enabled = isPuzzle_PanelVisible;
		rendButton8.enabled = isPuzzle_PanelVisible;

		#endregion

		#region CLICK RAYCAST BUTTON1
		// Only the left mouse button counts, and only on the frame it goes down.
		if (Input.GetMouseButtonDown (0))
		{
			// Only x and y are used below. The point is treated as a 2D position.
			Vector3 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			// A zero direction returns whichever collider overlaps the point itself.
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(mousePos.x,mousePos.y), Vector2.zero);
			// A SpriteRenderer colour multiplies the sprite, so 0.3 darkens it to 30% on each
			// channel and leaves alpha unchanged.
			Color clickedColor = new Color (0.3f, 0.3f, 0.3f, 1);
			// RaycastHit2D converts to true only when a collider was hit.
			if (hit != false && hit.collider != null)
			{

				// The names must match "button1" to "button8" exactly. Each check is independent,
				// but a single hit can match at most one.
				if (hit.collider.name == "button1" && isPuzzle_PanelVisible) {
					if (isPanelButton1 == false) {
						isPanelButton1 = true;
						// GetComponent on the renderer finds the SpriteRenderer on the same
						// object, which is the cached one.
						rendButton1.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton1 = false;
						 rendButton1.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button2" && isPuzzle_PanelVisible) {
					if (isPanelButton2 == false) {
						isPanelButton2 = true;
						rendButton2.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton2 = false;
						rendButton2.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button3" && isPuzzle_PanelVisible) {
					if (isPanelButton3 == false) {
						isPanelButton3 = true;
						rendButton3.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton3 = false;
						rendButton3.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button4" && isPuzzle_PanelVisible) {
					if (isPanelButton4 == false) {
						isPanelButton4 = true;
						rendButton4.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton4 = false;
						rendButton4.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button5" && isPuzzle_PanelVisible) {
					if (isPanelButton5 == false) {
						isPanelButton5 = true;
						rendButton5.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton5 = false;
						rendButton5.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button6" && isPuzzle_PanelVisible) {
					if (isPanelButton6 == false) {
						isPanelButton6 = true;
						rendButton6.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton6 = false;
						rendButton6.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button7" && isPuzzle_PanelVisible) {
					if (isPanelButton7 == false) {
						isPanelButton7 = true;
						rendButton7.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton7 = false;
						rendButton7.color = originalButtonColor;
					}
				}
				if (hit.collider.name == "button8" && isPuzzle_PanelVisible) {
					if (isPanelButton8 == false) {
						isPanelButton8 = true;
						rendButton8.GetComponent<SpriteRenderer> ().color = clickedColor;
					}
					else {
						isPanelButton8 = false;
						rendButton8.color = originalButtonColor;
					}
				}
			}
		}
		#endregion
	}

    /// <summary>
    /// Only the flag changes here. The renderers follow on the next Update.
    /// </summary>
    void ShowPuzzlePanel()
    {
		print ("show");
		isPuzzle_PanelVisible = true;
	}

    void HidePuzzlePanel()
    {
		print ("Hide");
		isPuzzle_PanelVisible = false;
    }
}
