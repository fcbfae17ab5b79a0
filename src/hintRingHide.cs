/*
 * Removes a hint ring when the collider named toby enters while destroyOnComeCloser is set, or
 * when HideHintRing is called. Start records the starting x.
 */
using UnityEngine;

public class hintRingHide : MonoBehaviour {

	public GameObject hint;
	public bool destroyOnComeCloser;
	float originalPosX;
	
	void Start(){
		originalPosX = transform.position.x;
	}
	
	void OnTriggerEnter2D(Collider2D other){
		if(other.name == "toby" && destroyOnComeCloser == true){
			Destroy(gameObject);
		}
	}
	
	void OnTriggerExit2D(Collider2D other){
		if(other.name == "toby")			// hvis toby bevæger sig væk fra ringen, så
		{
			if(Mathf.Abs(transform.position.x - originalPosX) < 1f){
			}
		}
	}
		
	public void HideHintRing(){
			Destroy(gameObject);
	}
}
