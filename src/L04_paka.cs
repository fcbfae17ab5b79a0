using UnityEngine;
using Rewired;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Flips an on/off state when the "toby" collider is inside its trigger and a use button arrives
/// from keyboard, touch or Rewired input, then sends messageToSend to objectToControl. Update eases
/// paka_paka between 40° and 0° on Z to match that state. It also slides paka_svetlo toward
/// paka_svetloPosA or paka_svetloPosB. Entering or leaving the trigger also writes the shared
/// _GAME_SETTINGS.isPlayerAroundAnyButton flag. Nothing responds until isPakaActive is true, set in
/// the Inspector or by SetPakaActive.
/// </summary>
public class L04_paka : MonoBehaviour {

	public GameObject paka_paka;
	public GameObject paka_svetlo;

	public GameObject paka_svetloPosA;
	public GameObject paka_svetloPosB;

	public GameObject _GM;
	public GameObject objectToControl;
	public string messageToSend;

	public bool isPakaForOneUse;
	public bool isPakaActive;
	bool TouchControll;

	bool isPlayerAround;
	bool isPakaOn;

	bool isPakaUsedOnce;

	//camera shake
	private CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay, camShakeStrength, camShakeDrag;


	//rewired
	public int playerId;
	private Player player;

	public float pakaSpeed = 5.0f;

	Quaternion rotationA = Quaternion.identity, rotationB = Quaternion.identity;

	void Start(){
		player = ReInput.players.GetPlayer (playerId);

		//touch screen alebo klavesnica/joystick
		TouchControll = _GAME_SETTINGS.touchControll;

		rotationA.eulerAngles = new Vector3 (0f, 0f, 40f);
		rotationB.eulerAngles = new Vector3 (0f, 0f, 0f);

		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();
	}

	void Update(){

		// The else-if chain lets one press toggle at most once per frame, even when several input
		// systems report it.
		if (TouchControll == false && Input.GetButtonDown ("USE") && isPlayerAround && isPakaActive) {
			SwitchPaka ();
		} else if (TouchControll == true && CrossPlatformInputManager.GetButtonDown ("USE") && isPlayerAround && isPakaActive) {
			SwitchPaka ();
		}else if (player.GetButtonDown("Use") && isPlayerAround && isPakaActive){
			SwitchPaka();
		}
			

		//anim
		if(!isPakaOn){
			paka_paka.transform.rotation = Quaternion.Slerp(paka_paka.transform.rotation, rotationA, Time.deltaTime * pakaSpeed);
			// Lerp by deltaTime*pakaSpeed closes about 8% of the gap per frame at 60 fps with
			// pakaSpeed 5, so motion slows as it nears the target.
			paka_svetlo.transform.position = Vector3.Lerp(paka_svetlo.transform.position,paka_svetloPosA.transform.position, Time.deltaTime * pakaSpeed);
		}else if(isPakaOn){
			paka_paka.transform.rotation = Quaternion.Slerp(paka_paka.transform.rotation, rotationB, Time.deltaTime * pakaSpeed);
			paka_svetlo.transform.position = Vector3.Lerp(paka_svetlo.transform.position,paka_svetloPosB.transform.position, Time.deltaTime * pakaSpeed);
		}
	
	}

	void SwitchPaka(){

		if(isPakaActive == false){
			return;
		}

		//ak je paka na jedno pouzitie, neda sa prepnut

		if(isPakaForOneUse && isPakaUsedOnce){

			return;
		}

		// Marked on the first accepted press, so a one-use instance accepts exactly one toggle.
		isPakaUsedOnce = true;

		//camera shake
		if(camShake){
			cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);
		}

		//play paka sound
		GetComponent<AudioSource> ().Play ();


		if(isPakaOn == false){
			isPakaOn = true;
		}else{
			isPakaOn = false;
		}

		// SendMessageToObject uses objectToControl directly, so the null check has to happen here.
		if (objectToControl != null) {
			SendMessageToObject ();
		}
	}

	void SendMessageToObject(){
			objectToControl.SendMessage (messageToSend);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.name == "toby") {
			isPlayerAround = true;
			// Set and cleared by the hero alone; the flag is shared across all such levers.
			_GAME_SETTINGS.isPlayerAroundAnyButton = true;
		}
	}
		
	void OnTriggerExit2D(Collider2D other){
		if (other.name == "toby") {
			isPlayerAround = false;
			_GAME_SETTINGS.isPlayerAroundAnyButton = false;
		}
	}

	public void SetPakaActive(){
		isPakaActive = true;
	}
}
