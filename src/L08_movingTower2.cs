/*
 * Does the same as the four-marker tower, but with three child markers, posA, posB and posC,
 * cycled in that order. A move happens every changePosDelay seconds and plays movingTower01 each
 * time. Update lerps Tower toward the current target each frame.
 */
using UnityEngine;

public class L08_movingTower2 : MonoBehaviour {

	public AudioClip movingTower01;

	public float timeToMove = 1;
	public float changePosDelay = 1;

	Transform tower;
	Transform target;
	Transform posA;
	Transform posB;
	Transform posC;

	int actualPosition = 1;

	void Start () {
		tower = transform.Find("Tower");
		target = transform.Find("posA");

		posA = transform.Find("posA");
		posB = transform.Find("posB");
		posC = transform.Find("posC");

		Invoke("ChangePosition", changePosDelay);
	}
	
	void Update () {
        
        // With the default timeToMove of 1, the clamped Lerp puts the tower straight onto the
        // target. Smaller values ease it in by that fraction per frame.
        tower.position = Vector3.Lerp(tower.position, target.position, timeToMove);
	}

	void ChangePosition () {
		GetComponent<AudioSource>().PlayOneShot(movingTower01, 1.0f);
	
		// Wraps 3 back to 1, which keeps actualPosition in 1..3. Because of that the error branch
		// below is not reached.
		if (actualPosition == 3) {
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
		} else {
			print ("error in tower Positionnig");
		}

		Invoke("ChangePosition", changePosDelay);
	}
}
