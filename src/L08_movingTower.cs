/*
 * Moves a child named Tower through four child markers in the order posA, posB, posC, posD, then
 * back to posA. ChangePosition picks the next target every changePosDelay seconds and plays
 * movingTower01 through this object's AudioSource. Update pulls the tower toward the current
 * target on every frame. The children Tower and posA to posD must exist under this object when
 * Start runs.
 */
using UnityEngine;

public class L08_movingTower : MonoBehaviour {

	public AudioClip movingTower01;

	public float timeToMove = 1;
	public float changePosDelay = 1;

	Transform tower;
	Transform target;
	Transform posA;
	Transform posB;
	Transform posC;
	Transform posD;

	int actualPosition = 1;

	void Start () {
		tower = transform.Find("Tower");
		target = transform.Find("posA");

		posA = transform.Find("posA");
		posB = transform.Find("posB");
		posC = transform.Find("posC");
		posD = transform.Find("posD");

		// ChangePosition schedules itself again at its end, so this single call starts an endless
		// cycle.
		Invoke("ChangePosition", changePosDelay);
	}
	
	void Update () {

        // t is timeToMove and is not scaled by deltaTime. Lerp clamps t to 0..1, so the default of
        // 1 snaps the tower onto the target each frame, while 0.1 would close 10% of the remaining
        // gap per frame.
        tower.position = Vector3.Lerp(tower.position, target.position, timeToMove);
	}

	void ChangePosition () {
		GetComponent<AudioSource>().PlayOneShot(movingTower01, 1.0f);

		// The index advances before a target is chosen. Because it starts at 1 with posA as the
		// target, the first move goes to posB.
		if (actualPosition == 4) {
			actualPosition = 1;
		} else {
			actualPosition++;
		}

		if (actualPosition == 1) {
			target = posA;
		} else if (actualPosition == 2) {
			target = posB;
		} else if (actualPosition == 3) {
			target = posC;
		} else if (actualPosition == 4) {
			target = posD;
		} else {
			print ("error in tower Positionnig");
		}

		Invoke("ChangePosition", changePosDelay);
	}
}
