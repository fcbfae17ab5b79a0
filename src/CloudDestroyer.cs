/*
 * Destroys any object that enters this 2D trigger, but only while destroy is set.
 */
using UnityEngine;

public class CloudDestroyer : MonoBehaviour
{

	public bool destroy;
	void Start ()
	{
	
	}

	void Update ()
	{
	
	}

	void OnTriggerEnter2D (Collider2D other)
	{
		if (destroy) {
			Destroy (other.gameObject);
		}
	}
}
