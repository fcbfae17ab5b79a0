/*
 * Plays sound 6 on the main audio player when this body's horizontal speed starts to drop while
 * still above 1.1. isPlayedSound then blocks another play for one second. Nothing happens without
 * a _mainAudioPlayer.
 */
using UnityEngine;

public class L18_beranidloSoundPlayer : MonoBehaviour {

	public MainAudioPlayer _mainAudioPlayer;

	private float actualVelocity;
	private float prevVelocity;
	private bool isPlayedSound = false;

	private void Awake ()
	{
		actualVelocity = GetComponent<Rigidbody2D> ().velocity.x;
		prevVelocity = actualVelocity;
	}

	private void FixedUpdate ()
	{
		if (_mainAudioPlayer != null)
		{
			actualVelocity = Mathf.Abs (GetComponent<Rigidbody2D> ().velocity.x);

			// Example: a speed of 3.0 followed by 2.4 plays the sound, while a drop from 1.2 to
			// 1.0 does not.
			if (!isPlayedSound && actualVelocity < prevVelocity && actualVelocity > 1.1f)
			{
				isPlayedSound = true;
				Invoke ("IsPlayedSoundFalse", 1.0f);
				_mainAudioPlayer.PlaySound (6);
			}

			prevVelocity = actualVelocity;
		}
	}

	private void IsPlayedSoundFalse ()
	{
		isPlayedSound = false;
	}
}
