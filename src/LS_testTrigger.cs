/*
 * Logs the name of each collider that enters this object's trigger.
 */
using UnityEngine;

public class LS_testTrigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		print(other.name);
	}
}
