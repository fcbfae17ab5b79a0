/*
 * Makes the mole jump each time toby enters its trigger.
 */
using UnityEngine;

public class L01_mole : MonoBehaviour {

		private Animator anim;

		void Awake () {
			anim = GetComponent <Animator>();
		}

		void OnTriggerEnter2D( Collider2D other ) {
			if (other.name == "toby") {

				anim.SetTrigger("moleJump");
			}
		}
}
