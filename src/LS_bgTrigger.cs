/*
 * Recycles scrolling background pieces. When LS_0 to LS_3 enter the trigger they jump to local x
 * 5.6, and the blur layers jump to x 33, each at its own fixed y; other names are only logged.
 */
using UnityEngine;

public class LS_bgTrigger : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other){
		print(other.name);
		switch(other.name){
			case "LS_0":
				other.transform.localPosition = new Vector2(5.6f,-0.06f);
				break;
			case "LS_1":
				other.transform.localPosition = new Vector2(5.6f,-0.22f);
				break;
			case "LS_2":
				other.transform.localPosition = new Vector2(5.6f,-0.09f);
				break;
			case "LS_3":
				other.transform.localPosition = new Vector2(5.6f,0.22f);
				break;
			case "blur1":
				other.transform.localPosition = new Vector2(33f,-1.52f);
				break;
			case "blur2":
				other.transform.localPosition = new Vector2(33f,-0.65f);
				break;
		}	
	}
}
