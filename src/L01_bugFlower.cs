/*
 * Makes the bugs fly off and plays this object's sound when toby enters.
 */
using UnityEngine;

public class L01_bugFlower : MonoBehaviour {

	private Animator anim;
	private AudioSource audio;

	void Awake() {
		anim = GetComponent <Animator>();
		audio = GetComponent <AudioSource>();
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {
			
			anim.SetTrigger("bugsFly");
			audio.Play();

		}
	}

}
