/*
 * Switches the brake sound on or off by setting its AudioSource volume to 1 or 0.
 */
using UnityEngine;

public class L16_brakeSoundPlayer : MonoBehaviour
{
	public void PlaySound ()
	{
		GetComponent<AudioSource> ().volume = 1;
	}

	public void StopSound ()
	{
		GetComponent<AudioSource> ().volume = 0;
	}
}
