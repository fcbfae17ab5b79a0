/*
 * Swings a rope when toby hits it and, on the third counted hit, drops a cog that was hanging from
 * it.
 */
using UnityEngine;

public class L04_animatedRope : MonoBehaviour {

	public Rigidbody2D cog;
	public Animator AnimatedSwingRope;
	
	private bool isCogReleased;

	private int numberOfTouches = 3;
	private float delayTimer = 2f;

	void Update () {
		delayTimer -= Time.deltaTime;
	}
	
	// trigger to activize anim if player hit the rope
	void OnTriggerEnter2D( Collider2D other){
		// Counted hits need 2 seconds between them, and the same 2 seconds applies after the scene
		// starts.
		if (!isCogReleased && delayTimer <= 0 && other.name == "toby") {
			delayTimer = 2f;
			AnimatedSwingRope.SetTrigger("swing");
			numberOfTouches--;
			// The third counted hit schedules the release 0.5 seconds later.
			if (numberOfTouches <= 0){
				Invoke("ReleaseCog", 0.5f);
			}
		}	
	}
	
	
	// release the cog
	void ReleaseCog () {
		isCogReleased = true;
		// Turns on the cog's physics, detaches it from its parent, enables its collider and
		// activates its pushing child.
		cog.isKinematic = false;
		cog.transform.parent = null;
		cog.gameObject.GetComponent <CircleCollider2D> ().enabled = true;

		cog.transform.Find ("isPushingCollider").gameObject.SetActive (true);
	}

	
}
