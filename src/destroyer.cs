/*
 * Acts when the tracked object, matched by name, enters this trigger. It halves the time scale,
 * counts a death in PlayerPrefs, plays sounds, shakes the camera and forwards a message. It then
 * picks one outcome from the respawn, death and moveToNextLevel flags: destroy the object, respawn
 * it at a spawner with fades, or load the next scene, mostly scheduled after respawnDelay. Time
 * scale is restored when the object is moved, the scene changes or the object is destroyed.
 */
using UnityEngine;

public class destroyer : MonoBehaviour {

	public GameObject spawner;
	public GameObject alternativeSpawner;
	public GameObject objectToRespawn;
	
	public GameObject animSkeleton;
	public float respawnDelay;
	public bool respawn;
	public bool death;
	
	public bool moveToNextLevel;
	public string nextLevelName;
	
	public bool sendMessage;
	public GameObject objectSendMessTo;
	public string messageForObject;
	public bool playAxeSound;
	float origTimeScale;
	
	Animator anim;
	
	GameObject _GM;
	GameObject _MainAudioPlayer;
	
	public bool moveTobyAfterReload;
	public Vector2 spawnPoint;
	int PlayerPrefsMoveTobyAfterReload;
	
	CameraEarthquake cameraShaker;
	
	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;
	
	bool isDeath;
	
	float originalTimeScale;
	
	// Cheevos
	GamecenterController gamecenterController;
	
	void Update(){
	}
	
	void Awake(){
		if (GameObject.Find("GamecenterController") != null)
		gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();
		if (gamecenterController == null) {
			Debug.LogError("No GamecenterController found!");
		}
	}
	
	void Start(){
		
		// Captured before any trigger slows time, so later restores return to the speed the scene
		// started with.
		originalTimeScale = Time.timeScale;
		
		_GM = GameObject.Find("_GM");
		
		origTimeScale = Time.timeScale;
		
		anim = animSkeleton.GetComponent<Animator>();
		
		_MainAudioPlayer = GameObject.Find("_MainAudioPlayer");
		
		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}
	
	
	
	void OnTriggerEnter2D(Collider2D other){
	
		// If the tracked object is the player and is already dead, the whole trigger is ignored.
		if(objectToRespawn.name == "toby"){
			isDeath = objectToRespawn.GetComponent<PlayerControllerTouchLayer>().isDeath;
			
			if(isDeath){			
			return;
			}
		}
		
		// The axe sound is then muted for two seconds, so repeated contacts play it at most once
		// in that window.
		if(other.name == objectToRespawn.name && playAxeSound == true){
			playAxeSound = false;
			Invoke("PlayAxeSoundTrue",2f);
			_MainAudioPlayer.GetComponent<MainAudioPlayer>().PlaySound(4);
		}
		
		if(other.name == objectToRespawn.name && objectSendMessTo != null && messageForObject != null && sendMessage == true){
			objectSendMessTo.SendMessage(messageForObject);
		}
		
		if(other.name == objectToRespawn.name){
			// Slows the game to half speed; MoveTobyToRespawn, MoveToNextLevel and the destroying
			// branch restore the speed saved at Start.
			Time.timeScale = 0.5f;
			
			if(GetComponent<AudioSource>() != null){
				GetComponent<AudioSource>().Play();
			}
			int deaths = PlayerPrefs.GetInt("deaths");
			deaths += 1;
			
			if (deaths >= 100) {
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS) {
					gamecenterController.ReportAchievement ("GAMECENTER_ACHIEVEMENT_ID");
				} else if (Application.platform == RuntimePlatform.Android) {
					gamecenterController.ReportAchievement ("GOOGLE_PLAY_ACHIEVEMENT_ID");
				}
			}
			
			PlayerPrefs.SetInt("deaths",deaths);
			print("DeathCount: " + deaths);
			
			if(camShake){
				cameraShaker.ShakeCam(camShakeDelay,camShakeStrength,camShakeDrag);
			}
		}
		// With moveToNextLevel set and no death animation, the scene changes after respawnDelay
		// without fading.
		if(other.name == objectToRespawn.name && moveToNextLevel == true && death == false){
			Invoke("MoveToNextLevel",respawnDelay);
			
		}
		else if(other.name == objectToRespawn.name && moveToNextLevel == false && death == false && respawn == false ||
		objectToRespawn == null || spawner == null){
			// Because && binds tighter than ||, this branch also runs for any entering collider
			// whenever spawner is null and no earlier branch matched.
			Destroy(other.gameObject);
			Time.timeScale = originalTimeScale;
		}
		else if(other.name == objectToRespawn.name && respawn == true && death == false){
			Invoke("Respawn",respawnDelay);
		}
		else if(other.name == objectToRespawn.name && respawn == true && death == true){
			
			// Checking isDeath again stops a second contact from restarting the death sequence;
			// the fade starts half a second before Respawn, at 1.5 when respawnDelay is 2.
			if(objectToRespawn.GetComponent<PlayerControllerTouchLayer>().isDeath == false){
				objectToRespawn.GetComponent<PlayerControllerTouchLayer>().isDeath = true;
				anim.SetTrigger("Death");
				Invoke("Respawn",respawnDelay);
				Invoke("FadeOut",respawnDelay - 0.5f);
			}
		}
		else if(other.name == objectToRespawn.name && moveToNextLevel == true && death == true && objectToRespawn.GetComponent<PlayerControllerTouchLayer>().isDeath == false){
			// Fades 0.2 seconds before the scene loads, after the death animation starts.
			Invoke("FadeOut",respawnDelay -0.2f);
			objectToRespawn.GetComponent<PlayerControllerTouchLayer>().isDeath = true;
			anim.SetTrigger("Death");
			Invoke("MoveToNextLevel",respawnDelay);
		}
	}
	
	/// <summary>
	/// From this call: fade out now, move at 0.5, fade in with the respawn trigger at 1, and clear
	/// isDeath at 2. Invoke uses scaled time, so at half speed the move at 0.5 takes one real
	/// second.
	/// </summary>
	void Respawn(){
				FadeOut();
				Invoke("FadeIn",1f);
				Invoke("IsDeadFalse",2f);
				Invoke("MoveTobyToRespawn",0.5f);
	}
	
	void FadeIn(){
		anim.SetTrigger("respawn");
		_GM.GetComponent<Fading>().BeginFade(-5);
	}
	
	void FadeOut(){
		_GM.GetComponent<Fading>().BeginFade(30);
	}
	
	void IsDeadFalse(){
		objectToRespawn.GetComponent<PlayerControllerTouchLayer>().isDeath = false;
	}
	
	void MoveTobyToRespawn(){
		if(alternativeSpawner != null){
			// With an alternative spawner, the player respawns there only while the key object
			// under its hand bone is active.
			if(GameObject.Find("toby").transform.Find("skeleton/root/telo/bone7/bone8/bone9/slot [ruka2]/ruka/SwitchLock_Key").gameObject.activeSelf == true){
				objectToRespawn.transform.position = new Vector3(alternativeSpawner.transform.position.x,alternativeSpawner.transform.position.y,objectToRespawn.transform.position.z);
			}
			else{	
				objectToRespawn.transform.position = new Vector3(spawner.transform.position.x,spawner.transform.position.y,objectToRespawn.transform.position.z);
			}
		}
		else{	
			objectToRespawn.transform.position = new Vector3(spawner.transform.position.x,spawner.transform.position.y,objectToRespawn.transform.position.z);
		}
		
		// Undoes the half speed set when the object entered the trigger.
		Time.timeScale = origTimeScale;
	}
	
	void MoveToNextLevel(){
		Time.timeScale = originalTimeScale;
		Application.LoadLevel(nextLevelName);
	}
	
	void PlayAxeSoundTrue(){
		playAxeSound = true;
	}
}
