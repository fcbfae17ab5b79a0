/*
 * Deactivates the assigned object when toby enters this trigger.
 */
using UnityEngine;

public class L01_setObjectInactiveTrigger : MonoBehaviour {
	public GameObject objectToSetInactive;

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {
			objectToSetInactive.SetActive(false);
		}
	}


}
