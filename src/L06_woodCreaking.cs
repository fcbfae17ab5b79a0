/*
 * Plays a randomly chosen clip from sounds each time the player named toby enters the trigger,
 * unless PlaySoundOff has cleared playSound.
 */
using UnityEngine;

public class L06_woodCreaking : MonoBehaviour
{
	public AudioClip[] sounds;
	public bool playSound = true;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby" && playSound) {
			PlayRandomSqueezeSound ();
		}
	}

	public void PlaySoundOff ()
	{
		playSound = false;
	}

	public void PlaySoundOn ()
	{
		playSound = true;
	}

	public void PlayRandomSqueezeSound ()
	{
		// Integer Random.Range excludes its maximum, so any index from 0 to sounds.Length - 1 can
		// be picked.
		int randSound = Random.Range (0, sounds.Length);
		GetComponent<AudioSource> ().clip = sounds [randSound];
		GetComponent<AudioSource> ().Play ();
	}
}
