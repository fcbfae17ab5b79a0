using UnityEngine;

/// <summary>
/// Platform that toggles between posA and posB, easing toward the target each frame.
/// </summary>
public class L04_movePlatforms : MonoBehaviour {

	public GameObject posA;
	public GameObject posB;
	public float speed;

	Vector3 newPosition;

	bool isPosB;//--> aktualna pozicia je posB

	// Use this for initialization
	void Start () {
		// Target positions are read when switching, so later moves of posA or posB are picked up
		// only on the next switch.
		newPosition = posA.transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = Vector3.Lerp (transform.position, newPosition, speed * Time.deltaTime);
	}

	public void switchPositions(){
		print ("opravit camera shake !!!");

		if (isPosB == false) {
			isPosB = true;
			newPosition = posB.transform.position;

		}else{
			isPosB = false;
			newPosition = posA.transform.position;

		}
	}
}
