/*
 * Shows a hint ring 20 seconds (by default) after toby first enters the trigger.
 */
using UnityEngine;

public class L01_hintRingShowDelay : MonoBehaviour {

	public GameObject hintRing;
	public float timer = 20f;

	private bool isHintRingShowed;
	private bool counting;

	void Update () {
		if (counting && !isHintRingShowed) {

			// The countdown starts on the first entry and never restarts; the ring is shown once.
			timer -= Time.deltaTime;

			if (timer <= 0) {
				isHintRingShowed = true;
				hintRing.SetActive(true);
			}
		}


	}

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby" && !counting) {
			counting = true;
		}
	}
}
