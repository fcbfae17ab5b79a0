using UnityEngine;

/// <summary>
/// Sets isOnSwingPlatform on the player's PlayerControllerTouchLayer while the player overlaps this
/// trigger, and clears it when the player leaves.
/// </summary>
public class swingPlatformTobyAnimator : MonoBehaviour {

	// Use this for initialization
	void Start () {
		GetComponent<BoxCollider2D>().enabled = false;
		// Disabling and then enabling the collider in one call leaves it enabled.
		GetComponent<BoxCollider2D>().enabled = true;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "toby")
		{
			other.GetComponent<PlayerControllerTouchLayer>().isOnSwingPlatform = true;

		}
	}
	
	void OnTriggerExit2D(Collider2D other)
	{
		if (other.name == "toby")
		{
			other.GetComponent<PlayerControllerTouchLayer>().isOnSwingPlatform = false;
			
		}
	}
}
