/*
 * Moves this object toward one of three stops, posA, posB or posC, at moveSpeed units per second;
 * RunElevator or the trigger flag advances the stop in the cycle 1, 2, 3, 1.
 */
using UnityEngine;

public class L20_elevatorController : MonoBehaviour {


	public Transform posA;
	public Transform posB;
	public Transform posC;
	public int position = 0;
	public float moveSpeed = 1;
	public bool trigger = false;
	Transform targetPos;
	
	void Start(){
		// A start value of 0 is read as stop 1.
		if(position == 0){position=1;}
		if(position == 1){targetPos = posA;}
		else if(position == 2){targetPos = posB;}
		else if(position == 3){targetPos = posC;}
	}
	
	
	void Update(){
		if(trigger == true){
			trigger = false;
			RunElevator();
		}
		// MoveTowards works on Vector2, so the local z is set to 0 every frame.
		transform.localPosition = Vector2.MoveTowards(transform.localPosition, targetPos.localPosition, Time.deltaTime* moveSpeed);
	}
	
	public void RunElevator(){
		// From stop 3 it wraps to 1; for example 2 goes to 3, and 3 goes to 1.
		if(position == 3){position = 1;}
		else{position=position+1;}
		
		if(position == 1){targetPos = posA;}
		else if(position == 2){targetPos = posB;}
		else if(position == 3){targetPos = posC;}
	}



}
