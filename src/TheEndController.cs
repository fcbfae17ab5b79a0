/*
 * Runs the ending on fixed timers started in Start: fade out at 10 s, hide this object's sprite at
 * 13 s and load the menu scene at 14 s.
 */
using UnityEngine;

public class TheEndController : MonoBehaviour {

    public Fading _GMFading;

	// Use this for initialization
	void Start () {
        Invoke("FadeOut", 10);
        Invoke("RemoveTheEndText", 13);
        Invoke("LoadMenu", 14);
	}

    void FadeOut()
    {
        _GMFading.BeginFade(1);
    }

    void FadeIn()
    {
        _GMFading.BeginFade(-2);
    }

    void RemoveTheEndText()
    {
        GetComponent<SpriteRenderer>().enabled = false;
    }

    void LoadMenu()
    {
        Application.LoadLevel("LS_00-00");
    }
}
