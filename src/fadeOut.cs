/*
 * When toby enters, sends BeginFade with FadeOutSpeedMultiplyer after delay, then with the negated
 * FadeInSpeedMultiplyer a little later. For example, delay 2 and a fade-in multiplier of 4 give
 * calls at 2 and 2.5 seconds.
 */
using UnityEngine;

public class fadeOut : MonoBehaviour {

    public GameObject _GM;
    public float delay;
	public int FadeInSpeedMultiplyer;
	public int FadeOutSpeedMultiplyer;
    void OnTriggerEnter2D(Collider2D other)
    {
        
        if (other.name == "toby")
        {
            Invoke("FadeOut", delay);
            Invoke("FadeIn", delay + delay/FadeInSpeedMultiplyer);
        }
    }
    void FadeOut(){
        _GM.SendMessage("BeginFade", FadeOutSpeedMultiplyer);
    }
    void FadeIn(){
        _GM.SendMessage("BeginFade", -FadeInSpeedMultiplyer);
    }
}
