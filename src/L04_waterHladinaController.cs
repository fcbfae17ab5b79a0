/*
 * Moves its object at constant speed toward posA, and after DrainWater toward posB, playing a
 * sound.
 */
using UnityEngine;

public class L04_waterHladinaController : MonoBehaviour {
	public float moveSpeed = 0.1f;
	
	public Transform posA;
	public Transform posB;
	public bool trigger;
	
	Transform targerPos;
	
	void Awake(){

		// Unassigned endpoints fall back to siblings named "posA" and "posB" under the parent.
		if(posA == null){
			posA = transform.parent.Find("posA");
		}

		if(posB == null){
			posB = transform.parent.Find("posB");
		}

		targerPos = posA;
	}
	
	void Update(){
		if(trigger){
			trigger = false;
			DrainWater();
		}
		
		transform.localPosition = Vector2.MoveTowards(transform.localPosition, targerPos.localPosition, Time.deltaTime * moveSpeed);
	}
	
	public void DrainWater(){
		GetComponent<AudioSource> ().Play ();
		targerPos = posB;
	}
}
