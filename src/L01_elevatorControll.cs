using UnityEngine;

/// <summary>
/// Elevator that rises to posB and returns to posA on its own after delay seconds.
/// </summary>
public class L01_elevatorControll : MonoBehaviour {

	public float speed;
	public GameObject posA;
	public GameObject posB;
	public float delay;

	private GameObject actualPositionObject;

	private bool isElevatorUp;

	void Start () {
		actualPositionObject = posA;
	}
	
	// Update is called once per frame
	void Update () {
		//move the platforn up and down
		transform.position = Vector3.Lerp (transform.position, actualPositionObject.transform.position, speed * Time.deltaTime);
	}
	
	public void Switch () {


		if (!isElevatorUp) {
			isElevatorUp = !isElevatorUp;
			actualPositionObject = posB;
			
			Invoke("SwitchToPosB", delay);

		} else {
			
			// Switching while up sends it back at once and drops the pending timed return.
			CancelInvoke("SwitchToPosB");
			isElevatorUp = !isElevatorUp;
			actualPositionObject = posA;
		}
		

	}

	void SwitchToPosB () {
		isElevatorUp = false;
		actualPositionObject = posA;
	}
}
