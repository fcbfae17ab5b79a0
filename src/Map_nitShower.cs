/*
 * Shows this object's ring sprite and its Map_sheet_31 child sprite only when the parent
 * LevelMenu_Button is unlocked. Reading this in Start lets it see the isUnlocked value set during
 * the level controller's Awake.
 */
using UnityEngine;

public class Map_nitShower : MonoBehaviour
{
	LevelMenu_Button button;
	SpriteRenderer ringRend;
	SpriteRenderer nitRend;

	void Start ()
	{
		button = transform.parent.GetComponent<LevelMenu_Button> ();
		ringRend = GetComponent<SpriteRenderer> ();
		nitRend = transform.Find ("Map_sheet_31").GetComponent<SpriteRenderer> ();
		if (button.isUnlocked) {
			ringRend.enabled = true;
			nitRend.enabled = true;
		} else {
			ringRend.enabled = false;
			nitRend.enabled = false;
		}
	}
}
