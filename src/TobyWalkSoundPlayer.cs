/*
 * Plays a random footstep clip from walkSounds each time PlayWalkSound is called, avoiding an
 * immediate repeat when there is more than one clip.
 */
using UnityEngine;

public class TobyWalkSoundPlayer : MonoBehaviour {

    public AudioClip[] walkSounds;

    public float volume = 1f;

    private int prevRandNum,
        randNum;

    private AudioSource audioSource;

	// Use this for initialization
	void Awake () {
        audioSource = GetComponent<AudioSource>();
	}

    void Start()
    {
        prevRandNum = 0;
    }
	
	// Update is called once per frame
	void Update () {
	
	}

    public void PlayWalkSound()
    {
        if (walkSounds.Length > 0)
        {
            randNum = Random.Range(0, walkSounds.Length);
            // A repeat moves to the next index, or to the previous one at the last index: with 3
            // clips and a last index of 2, rolling 2 gives 1. prevRandNum starts at 0, so the
            // first call also avoids clip 0.
            if (randNum == prevRandNum && randNum < walkSounds.Length-1)
            {
                randNum++;
            }
            else if (randNum == prevRandNum && randNum == walkSounds.Length - 1 && randNum > 0)
            {
                randNum--;
            }

            prevRandNum = randNum;

            audioSource.PlayOneShot(walkSounds[randNum], volume);
        }
    }
}
