/*
 * OpenDoor plays the "open" trigger, then opens miniPuzzle two seconds later through a name-based
 * Invoke.
 */
using UnityEngine;

public class L06_CeilingDoor : MonoBehaviour {
	
	public Door2Controller miniPuzzle;
	
	Animator anim;
	
	void Awake () {
		anim = GetComponent<Animator> ();

	}
	
	public void OpenDoor(){
		anim.SetTrigger ("open");
		Invoke ("MovePuzzleDown", 2);
	}
	
	void MovePuzzleDown(){
		miniPuzzle.OpenDoor ();
	}
}
