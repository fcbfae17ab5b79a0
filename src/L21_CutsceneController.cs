/*
 * Runs three timed cutscenes: an intro when the player enters this trigger, an evil ending through
 * RunSecondCutscene and a good ending through RunThirdCutscene. Each one turns player input off
 * and schedules its steps with Invoke at fixed offsets in seconds. The steps fade the screen
 * through Fading, move the player, switch the camera target and size, trigger king and saw
 * animations and swap clips on this object's AudioSource. Only the intro gives control back; both
 * endings close by loading another scene.
 */
using UnityEngine;

public class L21_CutsceneController : MonoBehaviour {

	public Fading _GMFading;
	public Animator towerAnim;
	public Animator kingAnim;

	public Animator sawAnim;
	public Animator sawAnim2;

	public PlayerControllerTouchLayer tobyController; //turn controll on/off
	public GameObject controls;
	public Camera2DFollow cameraFollow; //change the camera target
	public cameraSizer camSizer;

	public Transform cutsceneCamFollowTarget;
	public Transform normalCamFollowTarget;

	public GameObject[] evilTobys;

	public bool isCutsceneTriggerActive;
	public Transform tobyTransform;
	public Transform tobyPos1; //tobeys pos after take a crown.
	public Transform tobyPos2;


	public GameObject hintRingCrown;
	public GameObject hintRingLever;

	public GameObject invisibleWalls;

	public GameObject evilTobyEnd;
	public GameObject evilTobyEndGood;

	public GameObject towerDustParticles;
	public GameObject towerSmokeParticles;

	public L21_sawController sawController;

	public AudioSource tower;
	public AudioSource musicPlayer;
	public DontDestroyOnLoad _mainPlayerDontDestroy;
	public MainAudioPlayer _mainAudioPlayer;

	public AudioClip crownTake;
	public AudioClip DramaticEvilTheme;
	public AudioClip DramaticGoodTheme;
	public AudioClip KingDies;
	public AudioClip KingLaughs;
	public AudioClip SawDeath;
	public AudioClip TobyEyesRed;

	Animator tobyAnim;

	void Awake(){

		tobyAnim = tobyController.gameObject.transform.Find("skeleton").GetComponent<Animator>();
	}

	//- - - - - - - - - - - - - - - - - - - - - - - - -

	private void RunFirstCutscene(){
		// fadeSpeed is set only here, before the intro's first fade.
		_GMFading.fadeSpeed=1;

		print ("run first cutscene");
		tower.volume =0;
		TurnControlsOff();
		FadeOut();//fadeTimer1

		// Intro: fade out at 0, the player is moved and walls turned on behind the black screen
		// between 1 and 1.25 s, fade in at 1.5 s, the camera visits crown, saw and lever from 4 to
		// 18 s, and control returns at 20 s.
		Invoke ("MoveTobyToPos1", 1); //moving toby to pos1 faded pos		
		Invoke ("InvisibleWallsOn", 1.2f);
		Invoke ("KingAnimCrown", 1.25f); //play king anim
		Invoke ("ChangeCamSizeTo2", 1.25f);
		Invoke ("FadeIn", 1.5f);//fadeTimer2

		Invoke ("ChangeCamTargetToCutScene", 4); //change cam target
		Invoke ("ShowHintRingCrown", 6);
		Invoke ("MoveCamTargetToSaw", 10);
		Invoke ("MoveCamTargetToLever", 13); //cam target to left
		Invoke ("ShowHintRingLever", 14);

		Invoke ("ChangeCamTargetToNormal", 18); //change cam target

		Invoke ("EndCutscene", 20);
	}

	public void RunSecondCutscene(){
		print ("run second cutscene");

		// Evil ending: fade out at 0.1 s, move at 0.6 s, fade in at 1.4 s, king laughs at 2 s with
		// the dying clip 2 s later, red eyes at 11.5 s, followers at 13 s, fade out at 29 s,
		// credits scene at 32 s.
		TurnControlsOff();
		Invoke ("FadeOut", 0.1f);//fadeTimer1
		Invoke ("MoveTobyToPos2", 0.6f);
		Invoke ("FadeIn", 1.4f);//fadeTimer2
		Invoke ("KingAnimLaughs", 2);
		Invoke ("PlayEyesRed", 11.5f);
		Invoke ("TobyIdleCrown", 12);
		Invoke ("RunEvilTobyEnd", 13);
		Invoke ("FadeOut", 29);//fadeTimer1
		Invoke ("LoadTheEndSceneEvil", 32);
	}
	public void RunThirdCutscene(){	
		print ("run third cutscene");
		// Good ending: fade out at 0.2 s, move at 0.6 s, fade in at 1.2 s, saw attack at 2 s, king
		// killed at 4 s, followers at 9 s, fade out at 21 s, scene load at 23 s.
		TurnControlsOff();
		Invoke ("FadeOut", 0.2f);
		Invoke ("MoveTobyToPos2", 0.6f);

		// The tower particles are switched off at once, while the screen is still visible, not
		// behind the fade.
		towerDustParticles.SetActive(false);
		towerSmokeParticles.SetActive(false);
		Invoke ("FadeIn", 1.2f);
		Invoke ("RunSaw", 2);
		Invoke ("KillTheKing", 4); //play saw kill animation etc.
		Invoke("RunEvilTobyEndGood", 9);
		Invoke ("FadeOut", 21);
		Invoke ("LoadTheEndSceneGood", 23);
	}

	void EndCutscene(){
		// The camera target is set to normal a second time here, 2 s after the scheduled
		// ChangeCamTargetToNormal.
		ChangeCamTargetToNormal ();
		TurnControlsOn();
	}
	
	void OnTriggerEnter2D(Collider2D other){
	
		// The flag is cleared as the cutscene starts, so re-entering does not replay it.
		if(other.name=="toby" && isCutsceneTriggerActive){		
		isCutsceneTriggerActive = false;
		RunFirstCutscene();
		}
	}

	void TurnControlsOff(){
		// TurnControlsOn later re-enables only the controller and the controls; move and the
		// Animator values set here are not restored.
		tobyController.move = 0;
		tobyController.enabled = false;
		tobyAnim.SetFloat("Speed", 0);
		tobyAnim.SetBool("Ground",true);
		controls.SetActive(false);
	}

	void TurnControlsOn(){
		tobyController.enabled = true;
		controls.SetActive(true);
	}

	void ChangeCamTargetToCutScene(){
		print ("ChangeCamTargetToCutScene");
		cameraFollow.target = cutsceneCamFollowTarget;
		camSizer.SetCameraSize(2);

	}

	void ChangeCamTargetToNormal(){
		print ("ChangeCamTargetToNormal");
		cameraFollow.target = normalCamFollowTarget;
		camSizer.SetCameraSize(3);
	}
	void ChangeCamSizeTo2(){
		camSizer.SetCameraSize(2);
	}

	void FadeIn(){
		_GMFading.BeginFade(-2);
	}
	
	void FadeOut(){
		_GMFading.BeginFade(2);
	}

	void MoveTobyToPos1(){
		musicPlayer.volume = 0.7f;
		// Flip runs only when the player faces left, so it ends up facing right at pos1.
		if(tobyController.facingRight==false){tobyController.Flip();}
		tobyTransform.position = tobyPos1.position;
	}

	/// <summary>
	/// Puts both saws into sawIdle2 and deactivates every object in evilTobys.
	/// </summary>
	public void RemoveEvilTobys(){
		sawAnim.SetBool("sawIdle2",true);
		sawAnim2.SetBool("sawIdle2",true);

		for(int i=0;i < evilTobys.Length; i++){
		evilTobys[i].SetActive(false);
		}
	}

	void KingAnimCrown(){
		kingAnim.SetBool("kingCrownIdle",true);
	}

	void MoveCamTargetToSaw(){
		// Local offsets of the cutscene camera target: (3, 2) at 10 s, then (-1, 1.6) at 13 s.
		cutsceneCamFollowTarget.localPosition = new Vector2(3,2);
	}

	void MoveCamTargetToLever(){
		cutsceneCamFollowTarget.localPosition = new Vector2(-1,1.6f);


	}

	void ShowHintRingCrown(){
		hintRingCrown.SetActive(true);
	}

	void ShowHintRingLever(){
		hintRingLever.SetActive(true);
	}

	void InvisibleWallsOn(){		
			invisibleWalls.SetActive(true);
	}

	void MoveTobyToPos2(){
		if(tobyController.facingRight==false){tobyController.Flip();}
		tobyTransform.position = tobyPos2.position;
	}

	void KingAnimLaughs(){
		// Every clip goes through the same AudioSource, so each new clip stops the one playing;
		// PlayKingDies at 4 s cuts off the laugh started at 2 s.
		GetComponent<AudioSource>().clip = KingLaughs;
		GetComponent<AudioSource>().Play();
		
		Invoke ("PlayKingDies", 2);

		kingAnim.SetTrigger("kingLaughs");
	}



	void TobyIdleCrown(){
		tobyAnim.SetBool("idleCrown",true);

	}

	void RunEvilTobyEnd(){
		GetComponent<AudioSource>().clip = DramaticEvilTheme;
		GetComponent<AudioSource>().Play();
		evilTobyEnd.SetActive(true);
	}

	void LoadTheEndSceneGood(){
		Application.LoadLevel("LS_00-00");
	}

	void LoadTheEndSceneEvil(){
		Application.LoadLevel("Level_CreditsEvil");
	}

	void PlayEyesRed(){
		GetComponent<AudioSource>().clip = TobyEyesRed;
		GetComponent<AudioSource>().Play();
	}

	void PlayKingDies(){
		GetComponent<AudioSource>().clip = KingDies;
		GetComponent<AudioSource>().Play();
	}

	void RunSaw(){
		sawController.Attack02();		
	}

	void KillTheKing(){
		GetComponent<AudioSource>().clip = SawDeath;
		GetComponent<AudioSource>().Play();

		_mainAudioPlayer.PlaySound(6);

		kingAnim.SetTrigger("sawDeath");
	}
	void RunEvilTobyEndGood(){
		GetComponent<AudioSource>().clip = DramaticGoodTheme;
		// The 0.4 volume stays on this AudioSource after the clip.
		GetComponent<AudioSource>().volume = 0.4f;
		GetComponent<AudioSource>().Play();
		evilTobyEndGood.SetActive(true);
	}






}
