/*
 * Drives this AudioSource's volume, and optionally its pitch, from the Rigidbody2D's horizontal
 * speed each frame.
 */
using UnityEngine;

public class BoxMoveAudio : MonoBehaviour {

    public float maxVol;
    public float addToVolume;
    public bool controlPitchToo;

    AudioSource audio;
    Rigidbody2D rig;


    void Awake()
    { 
        audio = GetComponent<AudioSource>();
        rig = GetComponent<Rigidbody2D>();
    }

	void Update () 
    {
	
    if (rig.velocity.x > 0.1f || rig.velocity.x < -0.1f)
    {
     // Speed 0.3 with addToVolume 0 gives 0.6, and any movement gives at least 0.1.
     audio.volume = Mathf.Clamp( Mathf.Abs(rig.velocity.x) * 2 + addToVolume, 0.1f, 1f);
    }
    else
    {
     audio.volume = 0;
    }

    if (maxVol > 0)
    {
        if (audio.volume > maxVol)
        {
            audio.volume = maxVol;
        }
    }

    if (controlPitchToo)
    {
        // Pitch is volume plus 0.6: 0.6 when silent, 1.6 at full volume.
        audio.pitch = audio.volume + 0.6f;
    }

	}

}
