/*
 * A one-shot button that lowers spikes. While something is in its trigger and touch control is
 * off, a ButtonDown press plays the spikesDown animation. Entering the trigger beforehand hides
 * the shadow and shows the arrow or touch hint according to the control mode. Leaving shows the
 * shadow and hides the hint.
 */
using UnityEngine;

public class spikesButton : MonoBehaviour
{
	public GameObject spikes;
	public GameObject buttonShadow;

	public bool isPlayerAroundButton;
	public GameObject hintArrow;
	public GameObject hintTouch;
	public GameObject _GM;
	bool TouchControllEnabled;

	bool isWallDown;

	void Start ()
	{
		TouchControllEnabled = _GAME_SETTINGS.touchControll;
	}

	void Update ()
	{
		// isWallDown is never cleared, so this fires at most once for the lifetime of the object.
		if (!TouchControllEnabled && Input.GetButtonDown ("ButtonDown") && isPlayerAroundButton && !isWallDown) {
			buttonShadow.GetComponent<SpriteRenderer> ().enabled = true;
			if (!TouchControllEnabled) {
				hintArrow.GetComponent<SpriteRenderer> ().enabled = false;
			}

			if (TouchControllEnabled) {
				hintTouch.GetComponent<SpriteRenderer> ().enabled = false;

			}
			// Set before the animation starts, so later trigger entries stop re-showing hints.
			isWallDown = true;
			spikes.GetComponent<Animation> ().Play ("spikesDown");
			print ("opravit camera shake !!!");
		}
	}


	/// <summary>
	/// Any collider counts. After the spikes are down, entering only sets isPlayerAroundButton.
	/// </summary>
	void OnTriggerEnter2D ()
	{
		isPlayerAroundButton = true;
		if (!isWallDown) {
			buttonShadow.GetComponent<SpriteRenderer> ().enabled = false;
			if (!TouchControllEnabled) {
				hintArrow.GetComponent<SpriteRenderer> ().enabled = true;
			}

			if (TouchControllEnabled) {
				hintTouch.GetComponent<SpriteRenderer> ().enabled = true;
			}

		}
	}

	/// <summary>
	/// Runs whether or not the spikes are down, so the shadow returns on exit even after use.
	/// </summary>
	void OnTriggerExit2D ()
	{
		isPlayerAroundButton = false;
		buttonShadow.GetComponent<SpriteRenderer> ().enabled = true;
		if (!TouchControllEnabled) {
			hintArrow.GetComponent<SpriteRenderer> ().enabled = false;
		}

		if (TouchControllEnabled) {
			hintTouch.GetComponent<SpriteRenderer> ().enabled = false;

		}
	}

}
