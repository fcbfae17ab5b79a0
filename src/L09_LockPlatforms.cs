/*
 * Slides this object in local space toward one of two marker positions, and each call to
 * MoveObject swaps the target between them. The default target is posA.
 */
using UnityEngine;

public class L09_LockPlatforms : MonoBehaviour {

    public GameObject posAObject;
    public GameObject posBObject;

    Vector2 posA;
    Vector2 posB;

    private Vector2 targetPos;

    public float speed = 1;

    void Start () {
        // The marker positions are copied once, so moving the marker objects afterwards does not
        // change the path.
        posA = posAObject.transform.localPosition;
        posB = posBObject.transform.localPosition;

        targetPos = posA;
    }
	
	void Update () {
        LerpObject();
	}

    void LerpObject() {
        // Each frame closes the fraction speed*deltaTime of the remaining gap. At speed 1 and 60
        // fps that is about 1.7%.
        transform.localPosition = Vector2.Lerp(transform.localPosition, targetPos, speed * Time.deltaTime);
    }

    public void MoveObject() {
        if (targetPos == posA) {
            targetPos = posB;
        } else {
            targetPos = posA;
        }
    }
}
