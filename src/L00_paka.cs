/*
 * Runs a lever that the player toggles with USE while standing in its trigger. Each frame the
 * handle eases toward -30 or 60 degrees depending on isPakaOn. A toggle plays a sound, optionally
 * shakes the camera and sends each paired object its message by name. Input is read from keyboard,
 * touch and Rewired in turn. Other scripts can enable or disable the lever or flip it silently
 * with OnlySwitchPaka.
 */
using UnityEngine;

public class L00_paka : MonoBehaviour {

	public float pakaSpeed = 5f;
	public GameObject paka_paka;
	public GameObject _GM;
	public GameObject[] objectToControl;
	public string[] messageToSend;
	public bool isPakaForOneUse;
	public bool isPakaActive;
	private bool TouchControll;
	private bool isPlayerAround;
	private bool isPakaOn;
	private bool isPakaUsedOnce;

	private Vector3 rotationA;
	private Vector3 rotationB;

	private CameraEarthquake cameraShaker;


	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;

	public bool isPakaInactiveInCart;
	public L16_cartController cartController;

    public int playerId;
    private Rewired.Player player;

	void Start () {
        player = Rewired.ReInput.players.GetPlayer(playerId);

		TouchControll = _GAME_SETTINGS.touchControll;

		rotationA = new Vector3 (0f, 0f, -30);
		rotationB = new Vector3 (0f, 0f, 60);

        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}
	
	void Update () {
	    // if paka is not switched, lerp its rotation to rotation A
		if (!isPakaOn) {
			// LerpAngle takes the short way around, so a reading of 330 moves toward -30 without
			// spinning the full circle.
			float zRot = Mathf.LerpAngle(paka_paka.transform.eulerAngles.z, rotationA.z, Time.deltaTime * pakaSpeed);

			paka_paka.transform.eulerAngles = new Vector3 (0f, 0f, zRot);
		} else if (isPakaOn) {
			float zRot = Mathf.LerpAngle(paka_paka.transform.eulerAngles.z, rotationB.z, Time.deltaTime * pakaSpeed);
			
			paka_paka.transform.eulerAngles = new Vector3 (0f, 0f, zRot);
		}

        // The handle keeps animating above this return, but while the player sits in the cart no
        // input can toggle it.
        if (isPakaInactiveInCart && cartController != null && cartController.isPlayerInCart)
        {
            return;
        }

        // The three input sources are else-chained, so a single frame toggles the lever at most
        // once.
        if (!TouchControll && Input.GetButtonDown ("USE") && isPlayerAround && isPakaActive) {
			SwitchPaka();
		} 

		else if (TouchControll && UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown ("USE") && isPlayerAround && isPakaActive) {
			SwitchPaka();
		}

        else if (player.GetButtonDown("Use") && isPlayerAround && isPakaActive)
        {
            SwitchPaka();
        }
	}

	void SwitchPaka () {
        if (!isPakaActive)
        {
            return;
        }

		// A one-use lever ignores every toggle after the first.
		if (isPakaForOneUse && isPakaUsedOnce) {
			return;
		}

		isPakaUsedOnce = true;

		if (camShake) {
			cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
		}
		
		GetComponent <AudioSource> ().Play ();
		
		if (!isPakaOn) {
			isPakaOn = true;
		} 
		
		else if (isPakaOn) {
			isPakaOn = false;
		}

		// objectToControl and messageToSend are paired by index, so messageToSend needs at least
		// as many entries.
		if (objectToControl != null) {
			SendMessageToObject();
		}

	}

	void SendMessageToObject (){
		for (int i = 0; i < objectToControl.Length; i++) {
			if (objectToControl [i] != null) {
				objectToControl [i].SendMessage (messageToSend [i]);
			}
		}
	}

	//this is only when you disactiv the switch and want to take it into it's opposite
	public void OnlySwitchPaka () {
		if (isPakaForOneUse && isPakaUsedOnce) {
			return;
		}
		
		isPakaUsedOnce = true;
		
		if (!isPakaOn) {
			isPakaOn = true;
		} 
		
		else if (isPakaOn) {
			isPakaOn = false;
		}
		
	}




	//triggers -------

	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == "toby") {
			isPlayerAround = true;
			// Shared static flag; leaving any button's trigger clears it, even if another button
			// is still in range.
			_GAME_SETTINGS.isPlayerAroundAnyButton = true;
		}
	}

	void OnTriggerExit2D(Collider2D other) {
		if (other.name == "toby") {
			isPlayerAround = false;
			_GAME_SETTINGS.isPlayerAroundAnyButton = false;
		}
	}

	public void SetPakaActive () {
		isPakaActive = true;
	}

	public void SetPakaInActive () {
		isPakaActive = false;

		// Deactivating the lever also re-enables its box collider.
		SetColliderActive ();
	}

	public void SetColliderActive () {
		GetComponent <BoxCollider2D> ().enabled = true;
	}

}
