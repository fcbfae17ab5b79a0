/*
 * Deactivates this object when any collider enters its trigger.
 */
using UnityEngine;

public class hintArrowHide : MonoBehaviour {
	
	void OnTriggerEnter2D(){
		gameObject.SetActive(false);
	}
}
