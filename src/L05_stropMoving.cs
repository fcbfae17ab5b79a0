/*
 * Eases its object toward posA, and once ChangeTarget is called toward posB permanently. If
 * audioClips is not empty, ChangeTarget also plays the first clip once.
 */
using UnityEngine;

public class L05_stropMoving : MonoBehaviour {
	public float speed = 6;
	
	public GameObject posA;
	public GameObject posB;
	public AudioClip[] audioClips;
	

	GameObject targetPosition;

	void Start () {
		targetPosition = posA;
	}


	void Update () {

		transform.position = Vector3.Lerp (transform.position, targetPosition.transform.position, Time.deltaTime * speed);
	}


	public void ChangeTarget(){
		targetPosition = posB;

		if (audioClips.Length != 0) {
			GetComponent<AudioSource> ().PlayOneShot (audioClips [0]);
		}
	}

}
