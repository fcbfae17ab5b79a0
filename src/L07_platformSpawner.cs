/*
 * Spawns one of two platform prefabs at spawnPoint each time Timer runs out, then rearms Timer in
 * one of three modes built on the starting delay.
 */
using UnityEngine;

public class L07_platformSpawner : MonoBehaviour
{
	public Transform L07_movingPlatformPrefab;
	public Transform L07_movingPlatform2Prefab;
	public GameObject spawnPoint;
	public bool twoRandomValues;
	public Vector2 twoTimerValues;
	public float randMin;
	public int closePlatfCount;
	public int farPlatgCount;
	private float OriginalTimer;
	public float Timer = 3f;
	public bool randomTimer = true;
	public float randMax = 1f;

	void Start ()
	{		
		OriginalTimer = Timer;		
	}

	void Update ()
	{
		Timer -= Time.deltaTime;
		if (Timer < 0) {	
			// randomTimer adds a uniform random amount between randMin and randMax, and it takes
			// priority over twoRandomValues.
			if (randomTimer) {
				SpawnPlatform ();
				Timer = OriginalTimer + Random.Range (randMin, randMax);
			} else if (twoRandomValues) {
				// rand runs from 0 to 2: values 1 and 2 (two chances in three) give the short x
				// gap and 0 gives the long y gap. After three short gaps in a row a long one is
				// forced, and after two long ones a short one; if both conditions hold, the second
				// check wins.
				int rand = Random.Range (0, 3);
				if (closePlatfCount > 2) {
					rand = 0;
				}
				if (farPlatgCount > 1) {
					rand = 1;				
				}
				if (rand == 1) {
					closePlatfCount++;
					farPlatgCount = 0;
					SpawnPlatform ();
					Timer = OriginalTimer + twoTimerValues.x;
				} else if (rand == 2) {
					closePlatfCount++;
					farPlatgCount = 0;
					SpawnPlatform ();
					Timer = OriginalTimer + twoTimerValues.x;
				} else if (rand == 0) {
					closePlatfCount = 0;
					farPlatgCount++;
					SpawnPlatform ();
					Timer = OriginalTimer + twoTimerValues.y;
				}
			} else {
				SpawnPlatform ();
				Timer = OriginalTimer;
			}
		}
	}

	void SpawnPlatform ()
	{
		// Random.Range(1, 3) yields 1 or 2, so each prefab has even odds.
		if (Random.Range (1, 3) == 1) {
			Instantiate (L07_movingPlatformPrefab, spawnPoint.transform.position, Quaternion.identity);
		} else {
			Instantiate (L07_movingPlatform2Prefab, spawnPoint.transform.position, Quaternion.identity);
		}
	}
}
