/*
 * Raises its object 2.1 units on each MoveUp call, cumulatively.
 */
using UnityEngine;

public class L04_doorMoveUp : MonoBehaviour {
	public void MoveUp(){
		transform.position = new Vector3 (transform.position.x, transform.position.y + 2.1f, transform.position.z);
	}
}
