/*
 * Spawns a storm at once and then every Delay seconds. Each spawn schedules wind that starts
 * windDelay seconds later and lasts windTime seconds; the wind shifts global 2D gravity sideways
 * by WindPower and raises this object's volume. Every frame it also sets the player's
 * isOnSwingPlatform from stopWalkAnimInWind.
 */
using UnityEngine;

public class L07_sandStormSpawner : MonoBehaviour
{
	public Transform stormPrefab;
	private float OriginalTimer;
	public float Delay = 40f;
	public float windDelay = 5f;
	public float windTime = 10f;
	public float WindPower = -3f;
	public bool stopWalkAnimInWind = true;
	private Vector2 origGravity;

	void Start ()
	{
		origGravity = new Vector2 (0f, -9.81f);
		OriginalTimer = Delay;
		SpawnStorm ();
	}

	void Update ()
	{
		CheckTimer ();
		if (stopWalkAnimInWind) {
			GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer> ().isOnSwingPlatform = true;
		} else {
			GameObject.Find ("toby").GetComponent<PlayerControllerTouchLayer> ().isOnSwingPlatform = false;
		}
	}

	void StartWind ()
	{
		print ("startwind");
		// Only the x component of gravity changes; StopWind then restores a fixed (0, -9.81)
		// rather than the previous value.
		Physics2D.gravity = new Vector2 (WindPower, Physics2D.gravity.y);	
		GetComponent<AudioSource> ().volume = 0.8f;
	}

	void StopWind ()
	{
		print ("stopWind");
		Physics2D.gravity = origGravity;
		GetComponent<AudioSource> ().volume = 0f;
	}

	void SpawnStorm ()
	{
		Instantiate (stormPrefab, transform.position, Quaternion.identity);
		Invoke ("StartWind", windDelay);
		Invoke ("StopWind", windDelay + windTime);
	}

	void CheckTimer ()
	{
		Delay -= Time.deltaTime;
		if (Delay < 0) {
			// With the defaults (Delay 40, windDelay 5, windTime 10), wind blows from 5 s to 15 s
			// after each spawn.
			SpawnStorm ();
			Delay = OriginalTimer;
		}
	}
}
