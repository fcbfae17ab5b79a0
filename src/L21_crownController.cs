/*
 * Lets the player pick up the crown while inside this trigger, on a Rewired Use press, on the
 * legacy USE button when touch control is off, or on the cross-platform USE button. Taking it
 * hides the crown sprite, shows the player's crown, clears the hint rings, sets the paka
 * controller inactive and starts the evil-ending cutscene one second later.
 */
using UnityEngine;

public class L21_crownController : MonoBehaviour {

	bool isPlayerAround;
	public GameObject _GM;
	bool touchControll;

	public Transform tobysHead;
	public GameObject tobysCrown;
	public GameObject pakaHintRing;
	public GameObject crownHintRing;
	public paka03Controller pakaController;
	public L21_CutsceneController cutsceneController;

	public int playerId;
	private Rewired.Player player;


	void Awake(){
		player =Rewired.ReInput.players.GetPlayer(playerId);
		if(_GM==null){_GM = GameObject.Find("_GM");}
		// Touch mode is read once here and not checked again.
		touchControll = _GM.GetComponent<ControllType>().TouchControllEnabled;
	}

	void Update(){
		if(player.GetButtonDown("Use") && isPlayerAround){
			TakeCrown();
		}else if(touchControll == false && Input.GetButtonDown("USE")&& isPlayerAround){			
			TakeCrown();	
		}else if(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("USE") && isPlayerAround){
			TakeCrown();
		}
	}

	void TakeCrown(){
		print ("takeCrown");
		// Disabling the component stops Update, so no second press is handled; the Invoke
		// scheduled next still fires, since Invoke keeps running on a disabled script.
		enabled = false;
		Invoke ("RunSecondCutscene", 1);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		tobysCrown.SetActive(true);
		if(pakaHintRing!=null){pakaHintRing.SetActive(false);}
		if(crownHintRing!=null){crownHintRing.SetActive(false);}
		pakaController.isPakaActive = false;
	}

	void RunSecondCutscene(){
		cutsceneController.RunSecondCutscene();
	
	}
	
	void OnTriggerEnter2D(Collider2D other){
		
		if(other.name == "toby"){isPlayerAround = true; }
	}
	

	
	void OnTriggerExit2D(Collider2D other){
		
		if(other.name == "toby"){isPlayerAround = false; }
	}
}
