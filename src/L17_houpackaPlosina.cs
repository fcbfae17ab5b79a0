/*
 * ReleasePlosina waits 0.3 s in a coroutine, then makes this Rigidbody2D dynamic so physics takes
 * over.
 */
using System.Collections;
using UnityEngine;

public class L17_houpackaPlosina : MonoBehaviour {

	public void ReleasePlosina ()
	{
		StartCoroutine (Release ());
	}

	private IEnumerator Release ()
	{
		yield return new WaitForSeconds (0.3f);
		print ("test");
		GetComponent<Rigidbody2D> ().isKinematic = false;
	}
}
