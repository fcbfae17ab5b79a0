/*
 * Plays the light's touch animation each time toby enters its trigger.
 */
using UnityEngine;

public class L04_LightTouch : MonoBehaviour {

	private Animator anim;

	void Awake () {
		anim = GetComponent <Animator>();
	}
	
	
	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {
			anim.SetTrigger("touch");
		}
	}
	
}
