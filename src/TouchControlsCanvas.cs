/*
 * At Start, hides this object unless the global touch-control setting is on.
 */
using UnityEngine;

public class TouchControlsCanvas : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (_GAME_SETTINGS.touchControll) gameObject.SetActive(true);
        else gameObject.SetActive(false);
	}
}
