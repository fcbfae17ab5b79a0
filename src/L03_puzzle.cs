/*
 * Holds the six button states of a puzzle. When they match the solution, it plays a sound and, one
 * second later, sends messageToSend to controlledObject, re-enables the player controller and its
 * audio, optionally shakes the camera, and destroys the puzzle object.
 */
using UnityEngine;


public class L03_puzzle : MonoBehaviour
{
	public bool button01;
	public bool button02;
	public bool button03;
	public bool button04;
	public bool button05;
	public bool button06;

	public bool puzzleOK;

	public GameObject puzzle;
	public GameObject controlledObject;
	public string messageToSend;

	CameraEarthquake cameraShaker;
	public bool  camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;
	public PlayerControllerTouchLayer toby;
	AudioSource tobyAudio;


	void Awake () {
		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();

		if (toby == null) {
			toby = GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer> ();
		}

		tobyAudio = toby.transform.Find ("skeleton").GetComponent<AudioSource> ();
	}

	public void CheckCombination ()
	{
		// Solved only when exactly buttons 1, 3 and 6 are on; any other on/off pattern leaves
		// puzzleOK false.
		if (button01 && button03 && button06 && !button02 && !button04 && !button05) {
			GetComponent<AudioSource> ().Play ();
			puzzleOK = true;
			// This invokes the class's own SendMessage method after one second, not the Unity
			// message dispatch.
			Invoke ("SendMessage", 1);

		}
	}

	void SendMessage ()
	{
		controlledObject.SendMessage (messageToSend);

		toby.enabled = true;
		tobyAudio.enabled = true;
		if (camShake) {
			cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);
		}
		Destroy (puzzle);
	}



}
