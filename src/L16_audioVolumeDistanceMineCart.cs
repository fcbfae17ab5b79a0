/*
 * Sets this AudioSource's volume every frame from a distance: to toby while toby is active,
 * otherwise to vozik. Volume falls linearly to 0 at 15 + addDistance units and is capped at
 * maxVolume. With the defaults, 2 units gives 1 - 2/5 = 0.6 and 5 units gives 0.
 */
using UnityEngine;

public class L16_audioVolumeDistanceMineCart : MonoBehaviour
{
	public GameObject toby;
	public GameObject vozik;
	public float maxVolume = 0.7f;
	public float addDistance = -10;

	private void Start ()
	{
		SetVolume ();
	}

	private void Update ()
	{
		SetVolume ();
	}


	private void SetVolume ()
	{
		if (!toby.activeSelf)
		{
			float distanceTX = Vector2.Distance (vozik.transform.position, transform.position);
			GetComponent<AudioSource> ().volume = Mathf.Clamp (1 - (distanceTX / (15 + addDistance)), 0f, maxVolume);
		} 
		else
		{
			float distanceTX = Vector2.Distance (toby.transform.position, transform.position);
			GetComponent<AudioSource> ().volume = Mathf.Clamp (1 - (distanceTX / (15 + addDistance)), 0f, maxVolume);
		}
	}
}
