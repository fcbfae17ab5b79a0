/*
 * Drives a child saw's Animator: attack01 fires two seconds after Awake and then every attackTimer
 * seconds, while Attack02 is triggered by other code.
 */
using UnityEngine;

public class L21_sawController : MonoBehaviour {

	public int sawNumber;
	Animator anim;
	public float attackTimer = 10f;

	// Use this for initialization
	void Awake () {
		anim = transform.Find("L21_saw").gameObject.GetComponent<Animator>();
		Invoke("Attack01",2);
	}

	void Attack01(){
		anim.SetTrigger("attack01");
		Invoke("Attack01",attackTimer);
	}

	public void Attack02(){
		anim.SetTrigger("attack02");
	}
}
