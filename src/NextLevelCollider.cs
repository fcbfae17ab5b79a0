/*
 * Loads the scene named LevelToLoad when an object named toby enters this 2D trigger.
 */
using UnityEngine;

public class NextLevelCollider : MonoBehaviour {
	public string LevelToLoad;


	void OnTriggerEnter2D(Collider2D other) {
		if (other.name == "toby") {
			NextLevel ();
		} 
	}

	void NextLevel () {
		print ("nextLevel");
		Application.LoadLevel (LevelToLoad);

	}

}
