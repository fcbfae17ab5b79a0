/*
 * Each frame it reads isPakaActive from the L04_paka on paka, showing color1 when it is true and
 * color2 otherwise.
 */
using UnityEngine;

public class L04_panelOnOff_light : MonoBehaviour {

	public GameObject paka;
	public Color color1;
	public Color color2;

	// Update is called once per frame
	void Update () {

		if (paka.GetComponent<L04_paka> ().isPakaActive) {
			GetComponent<SpriteRenderer> ().color = color1;
		} else {
			GetComponent<SpriteRenderer> ().color = color2;
		}
		
	}
}
