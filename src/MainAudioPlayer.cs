/*
 * Plays the clip at the given index of audioClips as a one-shot on this object's AudioSource.
 */
using UnityEngine;

public class MainAudioPlayer : MonoBehaviour {
	public AudioClip[] audioClips;

	public void PlaySound(int index)
	{
		GetComponent<AudioSource>().PlayOneShot(audioClips [index]);
	}
}
