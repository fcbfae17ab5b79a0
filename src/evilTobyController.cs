/*
 * Plays the evil Toby character's scripted animations and runs it to the right. Public calls set
 * animator triggers, and the run actions switch moving on after a delay and can hide the object
 * later. While moving, each physics step sets horizontal velocity to moveSpeed and keeps the
 * vertical velocity.
 */
using UnityEngine;

public class evilTobyController : MonoBehaviour
{

    public Animator anim;
	public bool moving;
	public float moveSpeed=1;

	public bool hideEvilTobyAfterDelay;
	public float movingDelay = 0.9f;
	public float hideDelay = 2;
	public string animationName;

	public bool animationKingIdle1;

	public bool animationKingFallen;

	void Awake()
	{
        anim = transform.Find ("skeleton").GetComponent<Animator> ();
		if (animationName.Length > 0) {
			transform.Find ("skeleton").GetComponent<Animator> ().SetBool (animationName, true);
		}
	}

	void FixedUpdate(){
		// These bools are set again on every physics step while their flags are true.
		if(animationKingIdle1){
			anim.SetBool("kingIdle", true);
		}

		if(animationKingFallen){
			anim.SetBool("kingFallen", true);
		}
		MoveEvilToby();
	}
	void MoveEvilToby(){
		if (!moving) {
			return;
		}
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (1 * moveSpeed,  GetComponent<Rigidbody2D> ().velocity.y);
	}
    public void TurnBack()
    {
		print ("turnBack");
        anim.SetTrigger("turnBack");
    }

    public void TakeCageNRun(){
		print ("takeCageNRun");
		anim.SetTrigger ("takeCageNRun");

		// Uses a fixed 0.9 seconds rather than movingDelay, unlike RunWithNothing.
		Invoke ("SetMovingToTrue", 0.9f);

		if(hideEvilTobyAfterDelay){
			Invoke ("HideEvilToby", hideDelay);
		}
	}

	public void RunWithNothing(){
		anim.SetTrigger ("run");

		Invoke ("SetMovingToTrue", movingDelay);

		if(hideEvilTobyAfterDelay){
			Invoke ("HideEvilToby", hideDelay);
		}
	}

	void HideEvilToby(){
		gameObject.SetActive (false);
	}

	public void PullLever(){
		anim.SetTrigger ("pullLever");
	}
	void SetMovingToTrue(){
		moving = true;
	}

}
