using UnityEngine;

/// <summary>
/// Plays this object's AudioSource when the object named "toby" enters the trigger. With playOnce
/// set, only the first entry plays.
/// </summary>
public class Trigger_Audio : MonoBehaviour {

    public bool playOnce;
    private bool playedAlready;
	
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby" && GetComponent<AudioSource>() != null)
        {
            if (playOnce && playedAlready)
                return;

            playedAlready = true;
            GetComponent<AudioSource>().Play();
        }
    }
}
