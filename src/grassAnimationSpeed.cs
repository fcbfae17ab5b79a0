/*
 * Sets this object's Animator playback speed to AnimationSpeed once, at Start.
 */
using UnityEngine;

public class grassAnimationSpeed : MonoBehaviour {
	
	Animator anim;
	
	public float AnimationSpeed = 1f;
	
	void Start () {
		anim = gameObject.GetComponent<Animator>();
		anim.speed = AnimationSpeed;
	}
}
