/*
 * Each frame, places this object yOffset above the player and xOffset ahead in its facing
 * direction; a negative x scale means facing left. For example, offset 0.5 at x 3 gives x 2.5 when
 * facing left.
 */
using UnityEngine;

public class cameraTobyPositioning : MonoBehaviour {

	public GameObject toby;
	public float xOffset = 0.5f;
	public float yOffset = 0.5f;
	Vector2 startCameraTargetPos;
	
	// Use this for initialization
	void Awake () {
		startCameraTargetPos = transform.position;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(toby.transform.localScale.x < 0){
			transform.position = new Vector3(toby.transform.position.x - xOffset,toby.transform.position.y + yOffset,toby.transform.position.z);
		}
		else{
			transform.position = new Vector3(toby.transform.position.x + xOffset,toby.transform.position.y + yOffset,toby.transform.position.z);
		}
	}
}
