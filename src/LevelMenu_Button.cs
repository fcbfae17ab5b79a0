/*
 * A level-select button. When pushed while unlocked, it triggers its push animation and sound,
 * then loads the scene with build index buttonNumber 0.3 seconds later.
 */
using UnityEngine;

public class LevelMenu_Button : MonoBehaviour
{
	public int buttonNumber;
	public bool isUnlocked;

	Animator anim;


	void Awake ()
	{
		anim = GetComponent<Animator> ();
	}

	void LoadLevel ()
	{
		if (isUnlocked) {
			// Checked again here, although PushButton already refuses locked buttons.
			Application.LoadLevel (buttonNumber);
		}
	}

	public void PushButton ()
	{
		print ("aaa" + isUnlocked);
		if (!isUnlocked)
			return;
		anim.SetTrigger ("push");
		GetComponent<AudioSource> ().Play ();
		Invoke ("LoadLevel", 0.3f);
	}

	void OnLeftClick ()
	{
		PushButton ();
	}

}
