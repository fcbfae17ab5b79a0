using UnityEngine;

/// <summary>
/// Tells the level's scripts which input path to use; sits on _GM.
/// </summary>
public class ControllType : MonoBehaviour {

	// Set at construction, so that scripts reading it in their own Awake find it whatever the
	// Awake order.
	public bool TouchControllEnabled = _GAME_SETTINGS.touchControll;
}
