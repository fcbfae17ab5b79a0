using UnityEngine;

/// <summary>
/// Beside a Laser that restarts the level: SetRespawn makes the next load of the level start the
/// hero at this spawner instead of the level start.
/// </summary>
public class L15_PlayerPrefsDestroyer : MonoBehaviour {

	public string findSpawnerNamed = "";
	public GameObject spawner;
	public bool changePositonAfterRestart;

	void Awake () {
		if (spawner == null) {
			spawner = GameObject.Find (findSpawnerNamed);
		}
	}

	void Start () {
		// Only the destroyer whose spawner was stored moves the hero, and only once: the flag is
		// cleared here (L21_prefsDeletePos clears it too).
		if (changePositonAfterRestart && PlayerPrefs.GetInt ("changePositionAfterLoad") == 1 && PlayerPrefs.GetString ("changePositionSpawner") == spawner.name) {
			PlayerPrefs.SetInt ("changePositionAfterLoad", 0);
			GameObject toby = GameObject.Find ("toby");
			toby.transform.position = new Vector3 (spawner.transform.position.x, spawner.transform.position.y, toby.transform.position.z);
		}
	}

	public void SetRespawn () {
		PlayerPrefs.SetInt ("changePositionAfterLoad", 1);
		PlayerPrefs.SetString ("changePositionSpawner", spawner.name);
	}
}
