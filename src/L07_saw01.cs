/*
 * Spins the object about its z axis at speed degrees per second while isRunning is set.
 */
using UnityEngine;

public class L07_saw01 : MonoBehaviour
{
	private Vector3 rotationVector;
	public float speed = 1f; 
	public bool isRunning = true;

	void Start ()
	{
		rotationVector = new Vector3 (0, 0, 1);
	}

	void Update ()
	{
		if (isRunning) {			
			transform.Rotate (rotationVector * Time.deltaTime * speed);				
		}
	}
}
