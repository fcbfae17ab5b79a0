/*
 * Slides the object left each physics step at 1.5 times moveSpeed units per second.
 */
using UnityEngine;

public class LS_bgMover : MonoBehaviour {

	public float moveSpeed = 1f;

	void FixedUpdate () {
		transform.Translate(-1.5f*moveSpeed * Time.deltaTime,0,0);
	}
}
