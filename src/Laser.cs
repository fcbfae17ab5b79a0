/*
 * Each frame, casts a ray along the object's right axis and draws a LineRenderer beam from start
 * to the first hit on the chosen layers, or to end when nothing is hit, with the end particles
 * following. When the beam touches the player, it counts a death in PlayerPrefs and plays sound
 * and camera shake. It then either respawns the player at a spawner or reloads the scene, using
 * Invoke timers based on respawnDelay. isDying and the player's isDeath flag stop one contact from
 * counting twice.
 */
using UnityEngine;

public class Laser : MonoBehaviour {
	
	public GameObject spawner;
	public GameObject toby;
	public LayerMask layers;
	public bool playSawSound;
	public AudioClip sawSound;
	Animator anim;
	
	GameObject _GM;
	GameObject _MainAudioPlayer;
	bool isDying; // fæll ikke flere gange.
	
	PlayerControllerTouchLayer playerController;
	public Transform start;
	public Transform end;
	public GameObject endParticles;
	LineRenderer lr;
	CameraEarthquake cameraShaker;
	
	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;
	
	bool isDeath;
	
	/// <summary>
	/// True sends the player back to the spawner; false reloads the current scene.
	/// </summary>
	public bool respawnNOrestart = true;
	public float respawnDelay = 1.5f;
	
	// Cheevos
	GamecenterController gamecenterController;
	
	void Awake(){
		if(toby == null){
			toby = GameObject.Find("toby");
		}
		anim = toby.transform.Find("skeleton").GetComponent<Animator>();
		_GM = GameObject.Find("_GM");
		_MainAudioPlayer = GameObject.Find("_MainAudioPlayer");
		// Without an assigned spawner, tries three scene names in order and logs when none exists.
		if(spawner == null){
			spawner = GameObject.Find("PlayerSawSpawner");		
			if(spawner == null){
				spawner = GameObject.Find("spawner");
			}
			if(spawner == null){
				spawner = GameObject.Find("spawner01");
			}
			if(spawner == null){
				print("Cant find spawner -> " + name);
			}
		}

		playerController = toby.GetComponent<PlayerControllerTouchLayer>();
		lr = GetComponent<LineRenderer>();
		
		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
		
		// Find returns null when no object has this name, so the lookup is guarded and the null
		// check below logs it.
		if (GameObject.Find("GamecenterController") != null)
		gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();
		if (gamecenterController == null) {
			Debug.LogError("No GamecenterController found!");
		}
    }
	
	void Update()
	{
		lr.SetPosition(0, start.position);
		// The cast reaches 100 units, and its hit point, not end, sets the beam's end.
		RaycastHit2D hit = Physics2D.Raycast(transform.position, transform.right, 100, layers);
		if (hit.collider){
			lr.SetPosition(1, hit.point);
			endParticles.transform.position = hit.point;
			
			// Read fresh each frame, so a player already marked dead by any source is ignored.
			isDeath = toby.GetComponent<PlayerControllerTouchLayer>().isDeath;
			if(!isDeath){
				if(hit.collider.name == "toby" || hit.collider.name == "pushingCheck"){
					// isDying stays set for respawnDelay + 3 seconds (4.5 with the default 1.5),
					// so continued contact during a respawn doesn't count again.
					if(!isDying){
						if(GetComponent<AudioSource>() != null){
							GetComponent<AudioSource>().Play();
						}
						
						int deaths = PlayerPrefs.GetInt("deaths");
						deaths += 1;
						
						// From the 100th death on, every further death reports the achievement
						// again on the matching platform.
						if (deaths >= 100) {
							if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS) {
								gamecenterController.ReportAchievement ("GAMECENTER_ACHIEVEMENT_ID");
							} else if (Application.platform == RuntimePlatform.Android) {
								gamecenterController.ReportAchievement ("GOOGLE_PLAY_ACHIEVEMENT_ID");
							}
						}
						
						PlayerPrefs.SetInt("deaths",deaths);
						print("DeathCount: " + deaths);
						if(playSawSound){
							GetComponent<AudioSource>().PlayOneShot(sawSound);
						}
						if(camShake){
							cameraShaker.ShakeCam(camShakeDelay,camShakeStrength,camShakeDrag);
						}
						
						isDying = true;
						Invoke("IsDyingFalse",respawnDelay + 3f);
						
						if (!respawnNOrestart){
							L15_PlayerPrefsDestroyer prefsDestroyer = GetComponent<L15_PlayerPrefsDestroyer>();
							
							if(prefsDestroyer != null){
								// SetRespawn runs only when the component has a spawner, or a name
								// to find one, and is set to change position after restart.
								if(prefsDestroyer.findSpawnerNamed.Length > 0 || prefsDestroyer.spawner != null){
									if(prefsDestroyer.changePositonAfterRestart){
										prefsDestroyer.SetRespawn();
									}
								}
							}
							print("RestartLevel");
							AnimSetTriggerDeath();
							RestartLevel();
						}	
						if(respawnNOrestart){
							print("Respawn");
							Respawn();
						}
					}
				}
			}
		}
		
		else{
			lr.SetPosition(1, end.position);
			endParticles.transform.position = end.position;
		}
	}
	
	/// <summary>
	/// With respawnDelay 1.5: fade out at 1.5, move the player at 1.9, clear isDeath at 2.5 and
	/// fade in at 3.7 seconds.
	/// </summary>
	void Respawn(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath = true;
		AnimSetTriggerDeath();
		Invoke("AnimSetTriggerRespawn",respawnDelay + 1f);
		Invoke("FadeOut",respawnDelay);
		Invoke("FadeIn",respawnDelay + 2.2f);
		Invoke("MoveTobyToRespawn",respawnDelay + 0.4f);
	}
		
		void AnimSetTriggerRespawn(){		
			toby.GetComponent<PlayerControllerTouchLayer>().isDeath = false;
		}
		
		void AnimSetTriggerDeath(){
			anim.SetTrigger("Death");
		}
	
	/// <summary>
	/// The scene reloads one second after the fade out starts, at 2.5 seconds with the default
	/// delay.
	/// </summary>
	void RestartLevel(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath = true;
		Invoke("FadeOut",respawnDelay);
		Invoke("Restart",respawnDelay + 1f);
	}
	void Restart(){
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	void MoveTobyToRespawn(){
		// Keeps the player's own z, so only x and y come from the spawner.
		toby.transform.position = new Vector3(spawner.transform.position.x,spawner.transform.position.y,toby.transform.position.z);
		
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath = false;
	}
	
	void IsDyingFalse(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath = false;
		isDying = false;
	}
	
	void FadeIn(){
		toby.GetComponent<PlayerControllerTouchLayer>().isDeath = false;
		_GM.GetComponent<Fading>().BeginFade(-1);
		
	}
	
	void FadeOut(){
		_GM.GetComponent<Fading>().BeginFade(30);
	}
}
