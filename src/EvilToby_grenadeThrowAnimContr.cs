using UnityEngine;

/// <summary>
/// Plays the grenade throwing while throwingGrenadesAnimBool is on (L21_evilTobyGrenadeTrigger
/// sets it).
/// </summary>
public class EvilToby_grenadeThrowAnimContr : MonoBehaviour {

	public bool throwingGrenadesAnimBool;
	Animator anim;

	void Awake () {
		anim = gameObject.GetComponentInChildren<Animator> ();
	}

	void Update () {
		anim.SetBool ("throwingGrenades", throwingGrenadesAnimBool);
	}
}
