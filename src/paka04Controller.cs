/*
 * A spring-back lever. A press toggles its state, plays its sound, can shake the camera and sends
 * messageToSend to objectToControl. It also locks itself and schedules ReturnPaka after
 * returnDelay seconds. ReturnPaka unlocks the lever and flips the state back without sending a
 * message, so each press yields one message while the handle swings out and returns. As in Update,
 * the handle and light ease toward the pose for the current state. The handle uses localRotation,
 * so its tilt is measured relative to its parent.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Rewired;

public class paka04Controller : MonoBehaviour {

	public GameObject paka_paka;
	public GameObject paka_svetlo;
	public GameObject paka_svetloPosA;
	public GameObject paka_svetloPosB;
	public float pakaSpeed = 5;
	public GameObject _GM;
	public GameObject objectToControl;
	public string messageToSend;
	public bool isPakaActive;
	private bool TouchControll;
	public bool isPlayerAround;
	private bool isPakaOn;
	/// <summary>
	/// Seconds between a press and the automatic return; the default is 1.
	/// </summary>
	public float returnDelay = 1;
	private Quaternion rotationA = Quaternion.identity;
	private Quaternion rotationB = Quaternion.identity;
	private CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;

	// Gamepad
	public int playerId;
	private Player player;

	// Use this for initialization
	void Start () {
		player = ReInput.players.GetPlayer(playerId);

		TouchControll = _GAME_SETTINGS.touchControll;

		rotationA.eulerAngles = new Vector3(0, 0, 0);
		rotationB.eulerAngles = new Vector3(0, 0, -35);

		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}
	
	// Update is called once per frame
	void Update () {
		if (!TouchControll && Input.GetButtonDown("USE") && isPlayerAround && isPakaActive)
		{
			SwitchPaka();
		}
		else if (TouchControll && CrossPlatformInputManager.GetButtonDown("USE") && isPlayerAround && isPakaActive)
		{
			SwitchPaka();
		}
		else if (player.GetButtonDown("Use")&& isPlayerAround && isPakaActive)
		{
			SwitchPaka();
		}

		if (isPakaOn == false)
		{
			// localRotation keeps the 0 and -35 degree poses relative to the parent, so the lever
			// can sit on a rotated object.
			paka_paka.transform.localRotation = Quaternion.Slerp(paka_paka.transform.localRotation, rotationA, Time.deltaTime * pakaSpeed);
			paka_svetlo.transform.position = Vector3.Lerp(paka_svetlo.transform.position, paka_svetloPosA.transform.position, Time.deltaTime * pakaSpeed);
		}
		else if (isPakaOn == true)
		{
			paka_paka.transform.localRotation = Quaternion.Slerp(paka_paka.transform.localRotation, rotationB, Time.deltaTime * pakaSpeed);
			paka_svetlo.transform.position = Vector3.Lerp(paka_svetlo.transform.position, paka_svetloPosB.transform.position, Time.deltaTime * pakaSpeed);
		}
	}

	void SwitchPaka()
	{
		if (isPakaActive == false)
		{
			return;
		}

		// Clearing the flag makes Update's input checks fail, so presses during the return delay
		// are ignored.
		isPakaActive = false;
		
		// Invoke calls ReturnPaka by name. Renaming that method silently breaks the return.
		Invoke("ReturnPaka", returnDelay);

		GetComponent<AudioSource>().Play();

		if (camShake == true)
		{
			cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
		}

		if (isPakaOn == false)
		{
			isPakaOn = true;
		}
		else
		{
			isPakaOn = false;
		}
		
		SendMessageToObject();
	}
	
	void ReturnPaka()
	{
		isPakaActive = true;
		// Example: the lever is off and the player presses, so it turns on and the message is
		// sent. About 1 second later it turns back off and no message is sent.
		SwitchPakaWithoutMessage();
	}
	
	void SwitchPakaWithoutMessage()
	{
		if (isPakaOn == false)
		{
			isPakaOn = true;
		}
		else
		{
			isPakaOn = false;
		}
	}
	
	void SendMessageToObject()
	{
		if (objectToControl != null)
		{	
			print("Sent message: --" + messageToSend + "-- to " + objectToControl);
			objectToControl.SendMessage(messageToSend);
		}
		
		else
		{
			print("<color=red>!!! Set an object to send message from</color> " + gameObject + " !!!");
		}
	}
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		if (other.name == "toby")
		{
			isPlayerAround = true;
			_GAME_SETTINGS.isPlayerAroundAnyButton = true;
		}
	}
	
	
	void OnTriggerExit2D (Collider2D other) 
	{
		if (other.name == "toby")
		{
			isPlayerAround = false;
			_GAME_SETTINGS.isPlayerAroundAnyButton = false;
		}
	}
	
	public void SetPakaActive()
	{
		// This re-enables presses at once, even while a return is still scheduled.
		isPakaActive = true;
	}

	public void SetIsPlayerAround()
	{
		isPlayerAround = false;
	}
}
