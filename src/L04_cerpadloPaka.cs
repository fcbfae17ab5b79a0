using UnityEngine;
using Rewired;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Toggles an on/off state when the "toby" collider is inside its trigger and a use button is
/// pressed, then sends messageToSend to objectToControl. Update checks three input paths, colours
/// the paka_svetlo sprite from isPakaActive, and eases paka_paka toward 40° or 80° on Z to match
/// the toggle state. SwitchPaka handles each accepted press. It runs the optional camera shake,
/// sound, state flip, message and Animator "run" trigger, then schedules the water particles one
/// second later. It does nothing until isPakaActive is set, either in the Inspector or through
/// SetPakaActive.
/// </summary>
public class L04_cerpadloPaka : MonoBehaviour {

	public GameObject paka_paka;
	public GameObject paka_svetlo;

	public Color svetloOn;
	public Color svetloOff;

	public ParticleSystem waterParticles;

	public GameObject _GM;
	public GameObject objectToControl;
	public string messageToSend;

	public bool isPakaForOneUse;
	public bool isPakaActive;
	bool TouchControll;

	public bool isPlayerAround;
	bool isPakaOn;

	bool isPakaUsedOnce;

	SpriteRenderer pakaSvetloRenderer;

	//camera shake
	private CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay, camShakeStrength, camShakeDrag;


	//rewired
	public int playerId;
	private Player player;

	public float pakaSpeed = 5.0f;

	/// <summary>
	/// Both start as identity and get their Z angles in Start; rotationA is the off pose and
	/// rotationB the on pose.
	/// </summary>
	Quaternion rotationA = Quaternion.identity, rotationB = Quaternion.identity;

	void Start(){
		player = ReInput.players.GetPlayer (playerId);

		//touch screen alebo klavesnica/joystick
		TouchControll = _GAME_SETTINGS.touchControll;

		rotationA.eulerAngles = new Vector3 (0f, 0f, 40f);
		rotationB.eulerAngles = new Vector3 (0f, 0f, 80f);

		pakaSvetloRenderer = paka_svetlo.GetComponent<SpriteRenderer> ();

		pakaSvetloRenderer.color = svetloOn;

		cameraShaker = Camera.main.GetComponent<CameraEarthquake> ();
	}

	void Update(){

		// Only one branch can fire per frame, so a press reported by several input systems toggles
		// once, not twice.
		if (TouchControll == false && Input.GetButtonDown ("USE") && isPlayerAround && isPakaActive) {
			SwitchPaka ();
		} else if (TouchControll == true && CrossPlatformInputManager.GetButtonDown ("USE") && isPlayerAround && isPakaActive) {
			SwitchPaka ();
		}else if (player.GetButtonDown("Use") && isPlayerAround && isPakaActive){
			SwitchPaka();
		}

		if (isPakaActive) {
			pakaSvetloRenderer.color = svetloOn;
		} else {
			pakaSvetloRenderer.color = svetloOff;
		}

		//anim
		if(!isPakaOn){
			// Slerp by deltaTime*pakaSpeed covers a fraction of the remaining angle each frame,
			// e.g. 5 * 0.016 = 0.08 at 60 fps, giving an ease-out rather than a fixed-speed turn.
			paka_paka.transform.rotation = Quaternion.Slerp(paka_paka.transform.rotation, rotationA, Time.deltaTime * pakaSpeed);

		}else if(isPakaOn){
			paka_paka.transform.rotation = Quaternion.Slerp(paka_paka.transform.rotation, rotationB, Time.deltaTime * pakaSpeed);
		}
	
	}

	void SwitchPaka() {

		if (!isPakaActive) {
			return;
		}

		//ak je paka na jedno pouzitie, neda sa prepnut
		if (isPakaForOneUse && isPakaUsedOnce) {
			return;
		}

		// Set before the flip, so with isPakaForOneUse the next press returns at the guard above.
		isPakaUsedOnce = true;

		//camera shake
		if(camShake){
			cameraShaker.ShakeCam (camShakeDelay, camShakeStrength, camShakeDrag);
		}

		//play paka sound
		GetComponent<AudioSource> ().Play ();


		if (!isPakaOn) {
			isPakaOn = true;
		}else {
			isPakaOn = false;
		}

		SendMessageToObject ();

		GetComponent <Animator> ().SetTrigger ("run");

		// Invoke looks the method up by name, so renaming RunParticleSystem stops the particles
		// without any error.
		Invoke ("RunParticleSystem", 1f);

	}

	void SendMessageToObject(){
		if (objectToControl != null) {
			print ("Sent message: --" + messageToSend + "-- to " + objectToControl);
			objectToControl.SendMessage (messageToSend);
		} else {
			print ("<color=red>!!! Set an object to send message from</color> " + gameObject + " !!!");
		}
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.name == "toby") {
			isPlayerAround = true;

		}
	}

	void OnTriggerExit2D(Collider2D other){
		if (other.name == "toby") {
			isPlayerAround = false;
		}
	}

	public void RunParticleSystem(){
		waterParticles.Play ();
	}

	public void SetPakaActive(){
		isPakaActive = true;
	}

	public void SetIsPlayerAround(){
		isPlayerAround = false;
	}
}
