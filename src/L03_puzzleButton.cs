/*
 * Each puzzle button toggles its own flag on the shared L03_puzzle, shows or hides its matching
 * znakShadow object, and then asks the puzzle to check the combination. Which flag a button owns
 * is chosen by its GameObject name, button01 to button06. Clicks arrive through OnLeftClick, and
 * other callers use PushButton. Both run identical logic. A shared static counter caps the number
 * of pressed buttons at three.
 */
using UnityEngine;

public class L03_puzzleButton : MonoBehaviour
{


	public L03_puzzle puzzleMainScript;
	public GameObject znakShadow01;
	public GameObject znakShadow02;
	public GameObject znakShadow03;
	public GameObject znakShadow04;
	public GameObject znakShadow05;
	public GameObject znakShadow06;

	public ParticleSystem particleDust;
	/// <summary>
	/// This is static, so all buttons share one count; Start resets it when the level loads again.
	/// </summary>
	public static int numberOfPushedButtons;
	/// <summary>
	/// Every button's Start writes zero, so the count is clear no matter which button starts first.
	/// </summary>
	void Start ()
	{
		numberOfPushedButtons = 0;
	}

			void OnLeftClick ()
	{
		// Once the puzzle is solved, further presses are ignored entirely, including the dust and
		// sound.
		if (puzzleMainScript.puzzleOK) {
			return;
		}

		if (particleDust!=null)
		particleDust.Play();
		print (gameObject.name);
		// These are copies of the puzzle's flags; the chosen one is flipped here and written back
		// to the puzzle.
		bool b01 = puzzleMainScript.button01; 
		bool b02 = puzzleMainScript.button02;
		bool b03 = puzzleMainScript.button03;
		bool b04 = puzzleMainScript.button04;
		bool b05 = puzzleMainScript.button05;
		bool b06 = puzzleMainScript.button06;

		// A button whose name matches none of the six branches only plays dust, prints its name
		// and triggers a combination check.
		if (gameObject.name == "button01") {
			// The cap on pressed buttons: with three already on, count 3 > 2, so turning on a
			// fourth returns before any sound or state change. Turning one off is always allowed,
			// dropping the count to 2.
			if (!b01 && numberOfPushedButtons>2) {
				return;
			}
			if (!b01) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			} 
			// The press sound plays only for a press that actually changes state.
			GetComponent<AudioSource> ().Play ();
			b01 = !b01;
			puzzleMainScript.button01 = b01;
			znakShadow01.SetActive (b01);
		} else if (gameObject.name == "button02") {
			if (!b02 && numberOfPushedButtons>2) {
				return;
			}
			if (!b02) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}

			GetComponent<AudioSource> ().Play ();
			b02 = !b02;
			puzzleMainScript.button02 = b02;
			znakShadow02.SetActive (b02);
		} else if (gameObject.name == "button03") {
			if (!b03 && numberOfPushedButtons>2) {
				return;
			}
			if (!b03) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b03 = !b03;
			puzzleMainScript.button03 = b03;
			znakShadow03.SetActive (b03);
		} else if (gameObject.name == "button04") {
			if (!b04 && numberOfPushedButtons>2) {
				return;
			}
			if (!b04) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b04 = !b04;
			puzzleMainScript.button04 = b04;
			znakShadow04.SetActive (b04);
		} else if (gameObject.name == "button05") {
			if (!b05 && numberOfPushedButtons>2) {
				return;
			}
			if (!b05) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b05 = !b05;
			puzzleMainScript.button05 = b05;
			znakShadow05.SetActive (b05);
		} else if (gameObject.name == "button06") {
			if (!b06 && numberOfPushedButtons>2) {
				return;
			}
			if (!b06) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b06 = !b06;
			puzzleMainScript.button06 = b06;
			znakShadow06.SetActive (b06);
		}

		// Checked after every accepted press, so the puzzle solves as soon as the right three are
		// on.
		puzzleMainScript.CheckCombination ();





	}

	/// <summary>
	/// Same behaviour as OnLeftClick, exposed publicly for callers other than mouse clicks.
	/// </summary>
	public void PushButton ()
	{
		if (puzzleMainScript.puzzleOK) {
			return;
		}

		if (particleDust!=null)
		particleDust.Play();
		print (gameObject.name);
		bool b01 = puzzleMainScript.button01; 
		bool b02 = puzzleMainScript.button02;
		bool b03 = puzzleMainScript.button03;
		bool b04 = puzzleMainScript.button04;
		bool b05 = puzzleMainScript.button05;
		bool b06 = puzzleMainScript.button06;

		if (gameObject.name == "button01") {
			if (!b01 && numberOfPushedButtons>2) {
				return;
			}
			if (!b01) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			} 
			GetComponent<AudioSource> ().Play ();
			b01 = !b01;
			puzzleMainScript.button01 = b01;
			znakShadow01.SetActive (b01);
		} else if (gameObject.name == "button02") {
			if (!b02 && numberOfPushedButtons>2) {
				return;
			}
			if (!b02) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}

			GetComponent<AudioSource> ().Play ();
			b02 = !b02;
			puzzleMainScript.button02 = b02;
			znakShadow02.SetActive (b02);
		} else if (gameObject.name == "button03") {
			if (!b03 && numberOfPushedButtons>2) {
				return;
			}
			if (!b03) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b03 = !b03;
			puzzleMainScript.button03 = b03;
			znakShadow03.SetActive (b03);
		} else if (gameObject.name == "button04") {
			if (!b04 && numberOfPushedButtons>2) {
				return;
			}
			if (!b04) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b04 = !b04;
			puzzleMainScript.button04 = b04;
			znakShadow04.SetActive (b04);
		} else if (gameObject.name == "button05") {
			if (!b05 && numberOfPushedButtons>2) {
				return;
			}
			if (!b05) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b05 = !b05;
			puzzleMainScript.button05 = b05;
			znakShadow05.SetActive (b05);
		} else if (gameObject.name == "button06") {
			if (!b06 && numberOfPushedButtons>2) {
				return;
			}
			if (!b06) {
				numberOfPushedButtons++;
			} else {
				numberOfPushedButtons--;
			}
			GetComponent<AudioSource> ().Play ();
			b06 = !b06;
			puzzleMainScript.button06 = b06;
			znakShadow06.SetActive (b06);
		}

		puzzleMainScript.CheckCombination ();


	}

}
