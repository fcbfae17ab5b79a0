/*
 * Lets other objects switch on this box collider to block a path.
 */
using UnityEngine;

public class L01_invisibleWall : MonoBehaviour {

	private BoxCollider2D col;

	void Awake() {
		col = GetComponent <BoxCollider2D> ();
	}

	public void TurnWallOn () {
		col.enabled = true;
	}
}
