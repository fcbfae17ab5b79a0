/*
 * Slides the object along its local x axis at speed units per second, rightward or leftward
 * depending on directionRight.
 */
using UnityEngine;

public class L07_platformMover : MonoBehaviour
{
	public float speed = 1f;
	public bool directionRight = true;

	void Update ()
	{
		if (directionRight) {
			transform.Translate (Vector3.right * speed * Time.deltaTime);
		} else {
			transform.Translate (Vector3.left * speed * Time.deltaTime);
		}
	}
}
