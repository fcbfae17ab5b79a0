/*
 * When the player named toby enters the trigger, waits Delay seconds, then fires the sand worm's
 * SandCreatureJump animation trigger and plays this object's sound.
 */
using UnityEngine;

public class L07_sandWormTrigger : MonoBehaviour
{
	public GameObject sandWorm;
	private Animator anim;
	public float Delay = 0.5f;

	void Awake ()
	{
		anim = sandWorm.GetComponent<Animator> ();
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby") {			
			Invoke ("Jump", Delay);
		}
	}

	void Jump ()
	{
		anim.SetTrigger ("SandCreatureJump");
		GetComponent<AudioSource> ().Play ();
	}
}
