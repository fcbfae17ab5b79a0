/*
 * Directs three evil Toby followers at an ending: on Start each one runs at its own speed, stops,
 * and then takes the goodEndIdle trigger or the worshiping pose, chosen by goodEnd. Stopping takes
 * two steps: moving is cleared first and the run2 animation bool a moment later.
 */
using UnityEngine;

public class L21_evilTobyEndController : MonoBehaviour {
	

	public evilTobyController evilTobyControl;
	public evilTobyController evilTobyControl2;
	public evilTobyController evilTobyControl3;

	public bool goodEnd;

	void Start(){

		// Both branches use the same speeds and stop times and differ only in the final pose and
		// when it starts; the first follower runs at -2 until 3.5 s, drops run2 at 4.4 s, then
		// goes idle at 5 s or worships at 6 s.
		if(goodEnd){
			
			evilTobyControl.moveSpeed = -2;
			evilTobyControl.moving = true;
			evilTobyControl.anim.SetBool("run2",true);
			Invoke("StopMoving", 3.5f);
			Invoke("StartGoodEndIdle", 5f);
			
			evilTobyControl2.moveSpeed = - 1.5f;
			evilTobyControl2.moving = true;
			evilTobyControl2.anim.SetBool("run2",true);
			Invoke("StopMoving2", 5.1f);
			Invoke("StartGoodEndIdle2", 6);
			
			evilTobyControl3.moveSpeed = 2.2f;
			evilTobyControl3.moving = true;
			evilTobyControl3.anim.SetBool("run2",true);
			Invoke("StopMoving3", 2.8f);
			Invoke("StartGoodEndIdle3", 4);
			
		}else{


		evilTobyControl.moveSpeed = -2;
		evilTobyControl.moving = true;
		evilTobyControl.anim.SetBool("run2",true);
		Invoke("StopMoving", 3.5f);
		Invoke("StartWorshiping", 6);

		evilTobyControl2.moveSpeed = - 1.5f;
		evilTobyControl2.moving = true;
		evilTobyControl2.anim.SetBool("run2",true);
		Invoke("StopMoving2", 5.1f);
		Invoke("StartWorshiping2", 7);

		evilTobyControl3.moveSpeed = 2.2f;
		evilTobyControl3.moving = true;
		evilTobyControl3.anim.SetBool("run2",true);
		Invoke("StopMoving3", 2.8f);
		Invoke("StartWorshiping3", 5);

		}

	}
	
	void StopMoving(){
		evilTobyControl.moving = false;
		// The run animation ends 0.9 s after stopping here, against 0.7 s for the other two.
		Invoke("StopAnimRun", 0.9f);
	}
	void StopAnimRun(){
		evilTobyControl.anim.SetBool("run2",false);
	}

	void StartWorshiping(){
		evilTobyControl.anim.SetBool("worshiping",true);
	}

	void StopMoving2(){
		evilTobyControl2.moving = false;
		Invoke("StopAnimRun2", 0.7f);
	}

	void StopAnimRun2(){
		evilTobyControl2.anim.SetBool("run2",false);
	}
	
	void StartWorshiping2(){
		evilTobyControl2.anim.SetBool("worshiping",true);
	}

	void StopMoving3(){
		evilTobyControl3.moving = false;
		Invoke("StopAnimRun3", 0.7f);
	}

	void StopAnimRun3(){
		evilTobyControl3.anim.SetBool("run2",false);
	}
	void StartWorshiping3(){
		evilTobyControl3.anim.SetBool("worshiping",true);
	}


	void StartGoodEndIdle(){
		evilTobyControl.anim.SetTrigger("goodEndIdle");
	}
	void StartGoodEndIdle2(){
		evilTobyControl2.anim.SetTrigger("goodEndIdle");
	}
	void StartGoodEndIdle3(){
		evilTobyControl3.anim.SetTrigger("goodEndIdle");
	}

}
