/*
 * Moves this object at moveSpeed along local x, opposite to the sign of direction, and mirrors its
 * x scale to match. The object destroys itself after destroyDelay seconds.
 */
using UnityEngine;

public class L18_015_sawMover : MonoBehaviour
{
	public float moveSpeed = 1.0f;
	public int direction = -1;
	public float destroyDelay = 5;
	
	private void Awake ()
	{

		// Any positive value becomes 1, and zero or negative becomes -1, so direction only sets a
		// side and never a speed.
		if (direction > 0)
			direction = 1;
		else
			direction = -1;
		
		transform.localScale = new Vector3 (transform.localScale.x*direction, transform.localScale.y, transform.localScale.z);
		Destroy (gameObject, destroyDelay);

	}

	private void FixedUpdate ()
	{
		transform.localPosition = Vector2.MoveTowards (transform.localPosition, new Vector2(transform.localPosition.x-(1f*direction), transform.localPosition.y), Time.deltaTime*moveSpeed);
	}
}
