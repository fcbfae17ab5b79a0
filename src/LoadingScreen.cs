/*
 * Toggles loading-screen objects. Awake finds the Screen and vozik children by name when they are
 * unassigned. Show activates screen, vozik and bg. Hide deactivates vozik and bg, leaving screen
 * as it is.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
	public GameObject screen;
	public GameObject vozik;

	public GameObject bg;
	void Awake ()
	{
		if (screen == null) {
			screen = transform.Find ("Screen").gameObject;
		}
		if (vozik == null) {
			vozik = transform.Find ("vozik").gameObject;
		}
	}
	
	public void ShowLoadingScreen ()
	{
		screen.SetActive (true);
		vozik.SetActive (true);

		bg.SetActive (true);
	}

	public void HideLoadingScreen ()
	{
		vozik.SetActive (false);
		bg.SetActive (false);
	}
}
