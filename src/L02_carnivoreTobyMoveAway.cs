/*
 * Lifts toby straight up to y = 100 when he enters this trigger, keeping his x.
 */
using UnityEngine;

public class L02_carnivoreTobyMoveAway : MonoBehaviour {

	public Transform toby; 

	void Awake () {
		if (toby == null) {
			// The inspector reference is used if set; otherwise toby is found by name.
			toby = GameObject.Find("toby").transform;
		}
	}

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {
			toby.position = new Vector2 (toby.position.x, 100f);
		}
	}

}
