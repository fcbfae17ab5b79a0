/*
 * Eases its object each frame toward the current waypoint in controlledObjectPositions, and Switch
 * advances to the next waypoint, wrapping to the first after the last.
 */
using UnityEngine;

public class L04_elevatorController : MonoBehaviour {

	public GameObject[] controlledObjectPositions;
	public float speed;
	public int startPositon;

	int numberOfPositions = 0;
	int actualPositionObjectNumber;
	GameObject actualPositionObject;


	// Use this for initialization
	void Start () {
		numberOfPositions = 0;
		actualPositionObjectNumber = startPositon;
		actualPositionObject = controlledObjectPositions [startPositon];

		if (controlledObjectPositions.Length != 0) {
			numberOfPositions = controlledObjectPositions.Length;
		}
	}

	public void Switch(){

	
		// With three positions, index 2 fails 2 < 2 and wraps back to 0.
		if (actualPositionObjectNumber < numberOfPositions - 1) {
			actualPositionObjectNumber += 1;
			actualPositionObject = controlledObjectPositions [actualPositionObjectNumber];
		} else {
			actualPositionObjectNumber = 0;
			actualPositionObject = controlledObjectPositions [0];
		}

	}

	// Update is called once per frame
	void Update () {
		transform.position = Vector3.Lerp (transform.position, actualPositionObject.transform.position, speed * Time.deltaTime);
	}
}
