/*
 * Each frame it rotates about Z by -speed degrees per second, clamped to angleA..angleB, and
 * OpenGate reverses direction by negating speed.
 */
using UnityEngine;

public class L04_gateOpen : MonoBehaviour {

	public float angleA, angleB, speed;
	public bool isGateOpen;

	public AudioClip L10_bridge;

	float newAngle, angle;

	//camera shake
	public bool runEarthquake = true;

	// Use this for initialization
	void Start () {
		newAngle = angleA;
		angle = angleA;
	}

	// Update is called once per frame
	void Update () {
		// With speed 30 the angle drops 30° per second until it pins at angleA; after OpenGate it
		// rises toward angleB.
		transform.localEulerAngles = new Vector3 (0, 0, Mathf.Clamp (transform.localEulerAngles.z + Time.deltaTime * -speed, angleA, angleB));

		Debug.Log (transform.eulerAngles);
	}

	public void OpenGate(){



		//camera shake
		if(runEarthquake){
			print ("opravit camera shake !!! ");
		}

		//L10
		if (L10_bridge != null) {
			GetComponent<AudioSource> ().PlayOneShot (L10_bridge);
		}   

		if (isGateOpen == false) {
			isGateOpen = true;
			speed = -speed;

		}else{
			isGateOpen = false;
			speed = -speed;
		}
	
	}
}
