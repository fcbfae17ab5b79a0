/*
 * Counts saw hits on a tower. A collider named "saw" records the saw controller four parents up
 * and calls HitTower, which counts the hit only once the cooldown timer has run out. Each counted
 * hit damages the tower or, on the last life, destroys it and hands off to the cutscene
 * controller.
 */
using UnityEngine;

public class L21_towerController : MonoBehaviour {

	public ParticleSystem particleSmoke;
	public ParticleSystem particleDust;
	public Animator bodyAnim;
	public Animator kingAnimator;
	public Animator leftSawAnim;
	public L21_CutsceneController cutSceneControl;
	L21_sawController sawController;
	public GameObject evilTobyLeft;
	public GameObject evilTobyRight;
	
	public int towerLives = 2;
	/// <summary>
	/// Counts down every frame; a counted hit resets it to 10, so hits less than ten seconds apart
	/// are ignored.
	/// </summary>
	public float timer = 10f;
	
	void Update(){
		timer -= Time.deltaTime;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.name == "saw"){
			sawController = other.transform.parent.parent.parent.parent.GetComponent<L21_sawController>();
			HitTower();
		}
	}
	
	void HitTower(){
		if(timer <= 0){
			timer = 10f;
			towerLives --;
			if(towerLives <= 0){
				DestroyTower();
			}
			else{
				DamageTower();
			}
		}
	}
	
	void DestroyTower(){
		if(GetComponent<AudioSource>() != null){
			GetComponent<AudioSource>().Play();
		}
		bodyAnim.SetTrigger("destroy");
		particleSmoke.Play();
		particleDust.Play();
		kingAnimator.SetBool("kingFallen",true);
		cutSceneControl.RemoveEvilTobys();
		cutSceneControl.isCutsceneTriggerActive = true;
		
	}
	
	void DamageTower(){
		if(GetComponent<AudioSource>() != null){
			GetComponent<AudioSource>().Play();
		}
		bodyAnim.SetTrigger("damage");
		particleSmoke.Play();
		particleDust.Play();
		Invoke("RemoveEvilToby",2.5f);
	}
	
	void RemoveEvilToby(){
		
		if(sawController.sawNumber == 1){
			evilTobyLeft.SetActive(false);
		}
		else{
			evilTobyRight.SetActive(false);
		}
	}
}
