/*
 * Resets the saved changePositionAfterLoad flag to 0 as soon as the object wakes.
 */
using UnityEngine;

public class L21_prefsDeletePos : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		print("setPrefs respawn 0 -> L21_prefsDeletePos");
		PlayerPrefs.SetInt("changePositionAfterLoad",0);
	}
}
