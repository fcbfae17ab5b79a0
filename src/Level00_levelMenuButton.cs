/*
 * Declares a behaviour whose Update does nothing.
 */
using UnityEngine;

public class Level00_levelMenuButton : MonoBehaviour {
	
	void Update () {
	}
}
