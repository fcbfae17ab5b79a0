using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows how many creatures are saved, for showTime seconds; sits on the object "SavedCreatures".
/// </summary>
public class GUI_SavedCreatures : MonoBehaviour {

	public Text savedCreaturesText;
	public GameObject panel;
	/// <summary>
	/// The highest SaveCreature.creatureNumber in the game; numbers 0 to this one are counted.
	/// </summary>
	public int lastCreatureNumber;
	public float showTime = 3;

	public void ShowCreaturesGUI () {
		int saved = 0;
		for (int i = 0; i <= lastCreatureNumber; i++) {
			if (PlayerPrefs.GetInt ("creature" + i) == 1) {
				saved++;
			}
		}
		savedCreaturesText.text = saved.ToString ();
		panel.SetActive (true);
		// A second rescue while the panel is up shows it for the full time again.
		CancelInvoke ("HideCreaturesGUI");
		Invoke ("HideCreaturesGUI", showTime);
	}

	void HideCreaturesGUI () {
		panel.SetActive (false);
	}
}
