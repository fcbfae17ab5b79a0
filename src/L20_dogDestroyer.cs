/*
 * Kills the player object when it touches this trigger while not hidden, then either respawns it
 * at a spawner object or reloads the level. Each death raises a stored death count that can report
 * an achievement, optionally plays a saw sound and shakes the camera, and schedules Invoke calls
 * that set the player's isDeath flag, fade through the Fading component on _GM and move the
 * player. isDying blocks further deaths until IsDyingFalse runs respawnDelay + 0.5 s later.
 */
using UnityEngine;

public class L20_dogDestroyer : MonoBehaviour {
	
	public GameObject spawner;
	public GameObject toby;

	public bool playSawSound= false;
	public AudioClip sawSound;

	Animator anim;
	
	GameObject _GM;  //access to fading
	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;
	public AudioClip deathSound;
	private CameraEarthquake cameraShaker;
	GameObject _MainAudioPlayer; //access local soundplayer
	private bool isDying;
	public bool respawnNOrestart = true; //if true, respawn - false = level restart
	public float respawnDelay = 1.5f;
	PlayerControllerTouchLayer playerController;

	GamecenterController gamecenterController;

	void Awake(){

		if(toby==null){toby = GameObject.Find("toby");}
		anim= toby.transform.Find("skeleton").GetComponent<Animator>();

		_GM = GameObject.Find("_GM");
		_MainAudioPlayer = GameObject.Find("_MainAudioPlayer");

		// Fallback names are tried in this order; if none is found, spawner stays null and only a
		// message is printed.
		if(spawner == null){
			spawner = GameObject.Find("PlayerSawSpawner");
			if(spawner == null){	spawner = GameObject.Find("spawner");}
			if(spawner == null){	spawner = GameObject.Find("spawner01");}
			if(spawner == null){print ("Cant find spawner -> "+name);}

		}

		playerController = toby.GetComponent<PlayerControllerTouchLayer>();
		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();

		// With no such object the lookup is skipped, and the null check below logs it, as it does
		// for an object without the component.
		if (GameObject.Find("GamecenterController") != null)
		gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();
		if (gamecenterController == null) {
			Debug.LogError ("No GamecenterController found!");		
		}
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(!isDying){
		// isHided is set by the hiding places, so a player standing in one passes through without
		// dying.
		if(other.name == "toby" && playerController.isHided == false){isDying=true;


			// ---------------------------------------------------------------------------------------------------
			// ACHIEVEMENT
			// increment death count and check if Toby already died 100 times
			int deathCount = PlayerPrefs.GetInt("deaths");
			// GetInt returns 0 when the deaths key is missing, so the first death stores 1.
			deathCount++;
			PlayerPrefs.SetInt("deaths", deathCount);

			print ("DeathCount: "+deathCount);

			// The test is >=, so the achievement is reported on the hundredth death and again on
			// each later one.
			if (deathCount >= 100)
			{
				// On any other platform the count is saved but nothing is reported.
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
				{
				    gamecenterController.ReportAchievement("YOUR_GAMECENTER_ACHIEVEMENT_ID");
				}
				else if (Application.platform == RuntimePlatform.Android)
				{
					gamecenterController.ReportAchievement("YOUR_GOOGLEPLAY_ACHIEVEMENT_ID");
				}
			}

			// ---------------------------------------------------------------------------------------------------
			//---sound
			if (playSawSound==true){GetComponent<AudioSource>().PlayOneShot(sawSound);}

			//cam shake
			if (camShake == true){cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);}		
			Invoke ("IsDyingFalse", respawnDelay + 0.5f);
			
			// respawnNOrestart chooses the path: false plays the death animation and reloads the
			// scene, true respawns in place.
			if(other.name == "toby" && respawnNOrestart == false){
			print("RestartLevel");
			AnimSetTriggerDeath();
			RestartLevel();
			}
			
			if(other.name == "toby" && respawnNOrestart == true){
			print("Respawn");
			Respawn();
			}
			
		}
	}
	}
	
	void Respawn(){	
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath=true;
		AnimSetTriggerDeath();

		// With the default 1.5 s the respawn runs: fade out at 1.5 s, move to the spawner at 1.9
		// s, isDying cleared at 2.0 s, isDeath cleared again at 2.5 s, fade in at 3.7 s.
		Invoke ("AnimSetTriggerRespawn", respawnDelay+1); //enable controll
		Invoke ("FadeOut", respawnDelay); //fade out
		Invoke ("FadeIn", respawnDelay+2.2f); //fade in
		Invoke("MoveTobyToRespawn", respawnDelay+0.4f); //move toby to spawnpoint
	}
	
	void AnimSetTriggerRespawn(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath=false;
	}
	
	void AnimSetTriggerDeath(){	
		anim.SetTrigger("Death");
	}
	
	void RestartLevel(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath=true;
		// With the default 1.5 s the screen fades out at 1.5 s and the scene reloads at 2.5 s.
		Invoke("FadeOut", respawnDelay);
		Invoke("Restart", respawnDelay+1);
	}
	
	void Restart(){
		Application.LoadLevel (Application.loadedLevelName);
	}
	
	void MoveTobyToRespawn(){
		// Only x and y come from the spawner; the player keeps its own z.
		toby.transform.position = new Vector3(spawner.transform.position.x, spawner.transform.position.y, toby.transform.position.z);
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath=false;
	}
	
	void IsDyingFalse(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath=false;
		isDying=false;
	}

	void FadeIn(){
		// FadeIn also clears isDeath; it is the last of the scheduled calls that do so.
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath=false;
		_GM.GetComponent<Fading>().BeginFade(-1);
	}
	void FadeOut(){		
		_GM.GetComponent<Fading>().BeginFade(30);		
	}
}
