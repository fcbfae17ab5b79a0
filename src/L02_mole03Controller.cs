/*
 * Exposes run animation, run sound and squeak sound so other objects can call them.
 */
using UnityEngine;

public class L02_mole03Controller : MonoBehaviour {

	public AudioClip squeek;
	private Animator anim;
	
	void Awake () {
		anim = gameObject.GetComponent <Animator>();
	}

	public void RunAnimation () {
		anim.SetTrigger ("run");
	}


	public void PlayRunSound () {
		GetComponent <AudioSource>().Play();
	}

	public void PlaySqueekSound () {
		// Stops the current clip and replaces it with squeek, so later calls to PlayRunSound also
		// play the squeak.
		GetComponent <AudioSource>().Stop();
		GetComponent <AudioSource>().clip = squeek;
		GetComponent <AudioSource>().Play();
	}
}
