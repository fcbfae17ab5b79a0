/*
 * Loads the scene "__DevScene" when this object receives OnLeftClick.
 */
using UnityEngine;

public class _DevScene_DevButton : MonoBehaviour {

	void OnLeftClick()
    {
        Application.LoadLevel("__DevScene");
    }
}
