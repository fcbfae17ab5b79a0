/*
 * Changes toby's speed and running animation when he enters this trigger, either boosting it to
 * 0.2 above the game's max speed or restoring the speed recorded at Awake.
 */
using UnityEngine;

public class L00_tobyEndRunningTrigger : MonoBehaviour {

	public GameObject toby;
	public GameObject tobySkeleton;
	public bool startRunning;
	public bool oneUseOnly;

	private bool usedAlready;

	private float origSpeed;

	void Awake () {
		// Captured once at Awake, so later changes to the global speed do not affect the value
		// restored here.
		origSpeed = _GAME_SETTINGS.playerMaxSpeed;

	}

	void OnTriggerEnter2D( Collider2D other ) {

		if (oneUseOnly && usedAlready) {
			return;
		}

		if (other.name == "toby") {
			usedAlready = true;

			if (startRunning) {
				toby.GetComponent <PlayerControllerTouchLayer> ().maxSpeed = _GAME_SETTINGS.playerMaxSpeed + 0.2f;

				tobySkeleton.GetComponent<Animator>().SetBool("isRunning", true);

			} else {
				// If the recorded speed was zero, the current global value is used instead.
				if(origSpeed != 0){
					toby.GetComponent <PlayerControllerTouchLayer>().maxSpeed = origSpeed;
				} else {
					toby.GetComponent <PlayerControllerTouchLayer>().maxSpeed = _GAME_SETTINGS.playerMaxSpeed;
				}
				tobySkeleton.GetComponent<Animator>().SetBool("isRunning", false);
			}
		}
	}

}
