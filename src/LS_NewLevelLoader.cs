/*
 * After delay seconds, hides the LoadingScreen on this object and loads the scene named
 * nextLevelName.
 */
using UnityEngine;

public class LS_NewLevelLoader : MonoBehaviour {

	LoadingScreen loadingScreen;
	public string nextLevelName;
	public float delay = 2f;

	void Start() 
	{
		Invoke("LoadLevel",delay);
	 
	if(loadingScreen==null)
		{
    		loadingScreen = gameObject.GetComponent<LoadingScreen>();
		}
	}
	
	void LoadLevel(){
		loadingScreen.HideLoadingScreen();
		Application.LoadLevel(nextLevelName);
	}
}
