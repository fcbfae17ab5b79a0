using UnityEngine;

/// <summary>
/// Tells the level's scripts which input path to use; sits on _GM.
/// </summary>
public class ControllType : MonoBehaviour {

	// Also set at construction, because some scripts read it in their own Awake, which may run
	// before this one.
	public bool TouchControllEnabled = _GAME_SETTINGS.touchControll;

	void Awake () {
		TouchControllEnabled = _GAME_SETTINGS.touchControll;
	}
}
