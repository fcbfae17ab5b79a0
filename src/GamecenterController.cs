using UnityEngine;

/// <summary>
/// Reports achievements to Game Center or Google Play; sits on the object "GamecenterController".
/// </summary>
public class GamecenterController : MonoBehaviour {

	public void ReportAchievement (string id) {
		// 100 means the achievement is complete.
		Social.ReportProgress (id, 100.0, (bool success) => {
			print ("ReportAchievement " + id + ": " + success);
		});
	}
}
