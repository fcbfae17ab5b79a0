/*
 * Shifts the object by transform.up times dist whenever a "cog"-tagged collider enters.
 */
using UnityEngine;

public class L05_TriggerCogWater : MonoBehaviour
{
	public float dist = 0.2f;

	void OnTriggerEnter2D (Collider2D other)
	{
		if (other.CompareTag ("cog")) {
			transform.Translate (transform.up * dist);
		}
	}
}
