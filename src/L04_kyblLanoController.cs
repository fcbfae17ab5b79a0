/*
 * Eases lano1 toward posA until SpustitLano retargets it to posB and opens the door; ReleaseLano2
 * plays a sound and hands lano2 to physics.
 */
using UnityEngine;

public class L04_kyblLanoController : MonoBehaviour {
	public float moveSpeed = 0.1f;

	public Transform posA;
	public Transform posB;
	
	public Transform lano1;
	public Door2Controller door;
	public Rigidbody2D lano2;
	public bool trigger;
	
	Transform targetPos;

	void Awake(){
		targetPos = posA;
	}
	
	void Update(){
		// It is cleared first, so setting trigger fires the descent once.
		if(trigger){
			trigger = false;
			SpustitLano();
		}
		
		lano1.localPosition = Vector2.Lerp(lano1.localPosition, targetPos.localPosition , Time.deltaTime * moveSpeed);
	}
	
	public void SpustitLano(){
		targetPos = posB;
		door.OpenDoor();
	}

	public void ReleaseLano2(){
		GetComponent<AudioSource> ().Play ();
		lano2.isKinematic = false;
	}
}
