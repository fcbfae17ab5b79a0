/*
 * When toby enters, evil Toby turns back at once. The scary sound plays one second later, and each
 * dark layer gets FadeDarkLayer at 1.7 seconds.
 */
using UnityEngine;

public class evilTobyTurnBackTrigger : MonoBehaviour {

    public GameObject evilToby;

    public AudioClip scarySound;
	/// <summary>
	/// These guard flags make re-entry repeat TurnBack but not the sound or the fade.
	/// </summary>
	bool isSoundPlayed;

	public GameObject[] darkLayers;
	bool isMessageSent;

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name=="toby")
        {
            
            evilToby.SendMessage("TurnBack");
			Invoke ("PlayScarySound", 1);
			Invoke ("SendMessageToDarkLayers", 1.7f);
        }
    }

	void PlayScarySound(){
		if (!isSoundPlayed && scarySound != null) {
			isSoundPlayed = true;
			GetComponent<AudioSource> ().PlayOneShot (scarySound);
		}
	}

	void SendMessageToDarkLayers(){
		Debug.Log ("test");
		if (!isMessageSent) {
			isMessageSent = true;
			for (int i = 0; i < darkLayers.Length; i++) {
				darkLayers [i].SendMessage ("FadeDarkLayer");
			}
		}
	}

}
