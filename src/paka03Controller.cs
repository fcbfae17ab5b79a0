/*
 * A lever that the player flips with a use button while standing inside its trigger. Each flip
 * toggles an on/off state, plays this object's AudioSource, can shake the main camera, and sends
 * the method name in messageToSend to objectToControl. Every frame, Update eases the handle's
 * rotation and the light object's position toward the pose for the current state, so the motion
 * keeps running after the press. The trigger callbacks keep isPlayerAround and a shared global
 * flag in step with the player, and SetPakaActive lets other objects enable a lever that starts
 * inactive.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Rewired;

public class paka03Controller : MonoBehaviour {

	public GameObject paka_paka;
	public GameObject paka_svetlo;
	public GameObject paka_svetloPosA;
	public GameObject paka_svetloPosB;
	public float pakaSpeed = 5;
	public GameObject _GM;
	public GameObject objectToControl;
	public string messageToSend;
	/// <summary>
	/// When true, SwitchPaka does nothing after its first successful call, so the lever stays in
	/// the state it was flipped to.
	/// </summary>
	public bool isPakaForOneUse;
	public bool isPakaActive;
	private bool TouchControll;
	public bool isPlayerAround;
	private bool isPakaOn;
	private bool isPakaUsedOnce;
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
		// A handle at 0 degrees on Z is off, and one tilted to -35 degrees on Z is on.
		rotationB.eulerAngles = new Vector3(0, 0, -35);

		// Looked up once here; it is used only when camShake is true.
		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}
	
	// Update is called once per frame
	void Update () {
		// The else-if chain calls SwitchPaka at most once per frame, even when several input
		// sources report the same press.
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
			// Each frame closes a fraction deltaTime*pakaSpeed of the remaining gap. At 60 fps
			// with speed 5 that is about 0.083, so the handle slows as it nears the target.
			paka_paka.transform.rotation = Quaternion.Slerp(paka_paka.transform.rotation, rotationA, Time.deltaTime * pakaSpeed);
			paka_svetlo.transform.position = Vector3.Lerp(paka_svetlo.transform.position, paka_svetloPosA.transform.position, Time.deltaTime * pakaSpeed);
		}
		else if (isPakaOn == true)
		{
			paka_paka.transform.rotation = Quaternion.Slerp(paka_paka.transform.rotation, rotationB, Time.deltaTime * pakaSpeed);
			paka_svetlo.transform.position = Vector3.Lerp(paka_svetlo.transform.position, paka_svetloPosB.transform.position, Time.deltaTime * pakaSpeed);
		}
	}

	void SwitchPaka()
	{
		if (isPakaActive == false)
		{
			return;
		}

		if (isPakaForOneUse == true && isPakaUsedOnce == true)
		{
			return;
		}
		
		// This is set before the toggle so that the one-use check above blocks every later call.
		isPakaUsedOnce = true;

		if (camShake == true)
		{
			cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
		}

		GetComponent<AudioSource>().Play();

		if (isPakaOn == false)
		{
			isPakaOn = true;
		}
		else
		{
			isPakaOn = false;
		}
		
		// The message goes out on every toggle, both on and off, after the state has changed.
		SendMessageToObject();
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
		// Only a collider named exactly "toby" counts as the player.
		if (other.name == "toby")
		{
			isPlayerAround = true;
			// Like isPlayerAround, this global flag follows the player alone.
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
		isPakaActive = true;
	}

	public void SetIsPlayerAround()
	{
		// This only clears isPlayerAround; it never sets it.
		isPlayerAround = false;
	}
}
