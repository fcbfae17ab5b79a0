/*
 * Each frame it tints its SpriteRenderer colorOn or colorOff from the referenced paka's
 * isPakaActive field.
 */
using UnityEngine;

public class L04_pakaLight : MonoBehaviour {

	public Color colorOn;
	public Color colorOff;

	public L00_paka paka;

	SpriteRenderer spriteRend;

	void Awake(){
		spriteRend = GetComponent<SpriteRenderer> ();
	}

	void Update () {
		if (paka.isPakaActive) {
			spriteRend.color = colorOn;
		} else {
			spriteRend.color = colorOff;
		}
	}
}
