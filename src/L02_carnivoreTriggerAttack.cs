/*
 * Fires the carnivore's attack animation when toby or the mole body enters, followed by a delayed
 * sound and an optional camera shake.
 */
using UnityEngine;

public class L02_carnivoreTriggerAttack : MonoBehaviour {

	public Animator carnivoreAnimator;
	
	private CameraEarthquake cameraShaker;
	public bool camShake;
	public float camShakeDelay;
	public float camShakeStrength;
	public float camShakeDrag;
	private bool isPlayedAttackToMole;
	
	
	void Awake () {
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}
	
	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby" || other.name == "mole_body") {
			carnivoreAnimator.SetTrigger("attack");

			// Once the mole has been attacked, later attacks skip the sound and shake; the flag is
			// set after this check, so the mole's own attack still gets them.
			if(!isPlayedAttackToMole){
				// The sound comes at 0.7 seconds and the shake at 1.3 seconds after the trigger.
				Invoke ("PlaySound", 0.7f);
				Invoke ("CamShake", 1.3f);
			}

			if(other.name == "mole_body"){
				isPlayedAttackToMole = true;
			}
		}
	}
	
	void PlaySound () {
		GetComponent <AudioSource>().Play ();
	}
	
	void CamShake () {
		if (camShake) {
			cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
		}
	}

}
