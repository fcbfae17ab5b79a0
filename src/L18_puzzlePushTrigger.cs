/*
 * Forwards a click or a mobile button press to the puzzle panel as a column move, with the column
 * picked from this object's name, PushTrigger1 to PushTrigger3. Both entry points share the
 * pushingEnabled flag, which blocks further presses until the EnablePushes coroutine sets it back
 * after betweenPushDelay seconds.
 */
using UnityEngine;
using System.Collections;

public class L18_puzzlePushTrigger : MonoBehaviour {

	public L18_puzzlePanelController puzzleController;
	private float betweenPushDelay = 0.30f; //time delay that if the button pushed again

	//should it be allowed to append push command.
	private bool pushingEnabled =true;
	void OnLeftClick(){
		// The flag is cleared before the coroutine starts, so a second press within 0.30 s is
		// dropped rather than queued.
		if(pushingEnabled){

		pushingEnabled = false;
		StartCoroutine(EnablePushes());
			if(GetComponent<AudioSource>()!=null){GetComponent<AudioSource>().Play();}//play sound


	if(gameObject.name == "PushTrigger1"){
			puzzleController.MoveColumn(1);
		}
		else if(gameObject.name == "PushTrigger2"){
			puzzleController.MoveColumn(2);
		}
		else if(gameObject.name == "PushTrigger3"){
			puzzleController.MoveColumn(3);
		}

}
	}

	public void PushButton(){ //for mobile

		if(pushingEnabled){
			pushingEnabled = false;
			StartCoroutine(EnablePushes());
			
			if(GetComponent<AudioSource>()!=null){GetComponent<AudioSource>().Play();}//play sound
			
			// Any other object name still plays the sound and starts the delay, but moves no
			// column.
			if(gameObject.name == "PushTrigger1"){
				puzzleController.MoveColumn(1);
			}
			else if(gameObject.name == "PushTrigger2"){
				puzzleController.MoveColumn(2);
			}
			else if(gameObject.name == "PushTrigger3"){
				puzzleController.MoveColumn(3);
			}
			
		}
	}



	IEnumerator EnablePushes(){
		yield return new WaitForSeconds(betweenPushDelay);
		pushingEnabled = true;
	}
}
