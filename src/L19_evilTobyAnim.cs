/*
 * Sets the skeleton Animator's isLaserTurning bool once in Awake when animateMoving is set.
 */
using UnityEngine;

public class L19_evilTobyAnim : MonoBehaviour {

	public bool animateMoving;
	Animator anim;

	void Awake () {
		if(animateMoving){
		anim= transform.Find("skeleton").GetComponent<Animator>();
		anim.SetBool("isLaserTurning",true);}
	}
	

}
