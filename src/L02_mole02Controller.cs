/*
 * Makes the mole run away when toby enters and switches its audio to the run clip.
 */
using UnityEngine;

public class L02_mole02Controller : MonoBehaviour {

	public AudioClip moleRun;
	private Animator anim;
	
	void Awake () {
		anim = gameObject.GetComponent <Animator>();
	}
	
	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {
		     
			anim.SetTrigger("runAway");
			// Stops the current clip before swapping in moleRun without looping, so the run sound
			// plays once.
			GetComponent <AudioSource>().Stop();
			GetComponent <AudioSource>().clip = moleRun;
			GetComponent <AudioSource>().loop = false;
			GetComponent <AudioSource>().Play();

		}
	}
	
	/// <summary>
	/// Replays whatever clip is assigned at that moment.
	/// </summary>
	public void PlayRunSound () {
		GetComponent <AudioSource>().Play();
	}
}
