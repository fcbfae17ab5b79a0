/*
 * Sends OpenClose to the door controller once, delay seconds after Start, as a message rather than
 * a direct call.
 */
using UnityEngine;

public class L21_elevatorStarter : MonoBehaviour {

	public Door2Controller door02;
public	float delay = 1;
	// Use this for initialization
	void Start () {
		Invoke("RunElevator", delay);
	}
	

	void RunElevator(){


		door02.SendMessage("OpenClose");

	}
}
