/*
 * Moves two elevators vertically between marker heights, using only the y value of each marker.
 * Each call to ChangeTargetPos toggles the state. In one state elevator1 heads to posB's height
 * and elevator2 to posC's height. In the other state both head back to posA's height. Each
 * elevator keeps its own x.
 */
using UnityEngine;

public class L12_elevatorLerp : MonoBehaviour {

    public GameObject elevator1;
    public GameObject elevator2;

	public GameObject posA;
	public GameObject posB;
    public GameObject posC;

	Vector2 targetPosition1;
    Vector2 targetPosition2;

    // targetPositions
    Vector2 positionA;
    Vector2 positionB;
    Vector2 positionC;

    public float speed = 1;

    void Start () {
        // Marker world positions are read once at Start, so moving the markers later has no
        // effect.
        positionA = posA.transform.position;   
	    positionB = posB.transform.position;
        positionC = posC.transform.position;

		targetPosition1 = positionA;
        targetPosition2 = positionA;
	}
	
    void Update () {
        LerpElevators();
	}
    
    void LerpElevators() {
        // Only y is eased, because the target reuses the elevator's current x.
        elevator1.transform.position = Vector2.Lerp(elevator1.transform.position,
        new Vector2(elevator1.transform.position.x, targetPosition1.y), speed * Time.deltaTime);

        // Elevator2 uses half the rate. At speed 1 and 60 fps it closes about 0.8% of its gap per
        // frame, against about 1.7% for elevator1.
        elevator2.transform.position = Vector2.Lerp(elevator2.transform.position,
        new Vector2(elevator2.transform.position.x, targetPosition2.y), (speed/2) * Time.deltaTime); 
    }

    public void ChangeTargetPos() {
        if (GetComponent<AudioSource>() != null) {
            GetComponent<AudioSource>().Play();
        }

        // Only targetPosition1 decides which state applies, and the two targets are always set
        // together.
        if (targetPosition1 == positionA) {
            targetPosition1 = positionB;
            targetPosition2 = positionC;
        } else {
            targetPosition1 = positionA;
            targetPosition2 = positionA;
        }
    }
}
