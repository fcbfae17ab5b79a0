using UnityEngine;

/// <summary>
/// A kill zone that destroys every object entering its trigger. When the entering object is the
/// player, it first adds one to a death count stored in PlayerPrefs. Once that count reaches 100,
/// it reports an achievement through the GamecenterController on Apple platforms or Android.
/// </summary>
public class simpleDestroyer : MonoBehaviour {

	private GamecenterController gamecenterController;

	void Awake () 
	{
		if (GameObject.Find("GamecenterController") != null)
		gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();
		if (gamecenterController == null)
		{
			Debug.LogError ("No GamecenterController found!");
		}
	}
	
	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.name == "toby")
		{
			// GetInt returns 0 for a missing key, so the first death stores 1.
			int deathCount = (PlayerPrefs.GetInt("deaths"));
			deathCount++;

			// Because the test is >=, the achievement is reported again on every death from the
			// hundredth on.
			if (deathCount >= 100)
			{
				if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
				{
					gamecenterController.ReportAchievement("grp.toby.0005");
				}
				else if (Application.platform == RuntimePlatform.Android)
				{
					gamecenterController.ReportAchievement("CgkIqPyr244dEAIQBQ");
				} 
			}
			PlayerPrefs.SetInt("deaths", deathCount);
			print("DeathCount: " + deathCount);
		}

		// This line sits outside the name check, so it runs for any collider, the player included.
		Destroy(other.gameObject);
	}
}
