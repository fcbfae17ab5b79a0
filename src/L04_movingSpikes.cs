/*
 * Copies animSpeed into its Animator's playback speed every frame.
 */
using UnityEngine;

public class L04_movingSpikes : MonoBehaviour {

	public float animSpeed;

	Animator anim;
void Start () {
		anim = GetComponent<Animator> ();
}

	void Update () {
		anim.speed = animSpeed;
	}
}
