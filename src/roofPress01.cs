using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A press that moves between posA and posB with MoveTowards, starting with posA as its target.
/// Other objects call RunPress, which, after delay seconds, sends the press toward posB with a
/// start sound, a hit sound 0.1 seconds later and particles after particleDelay. When the press
/// arrives at posB, Update switches the target back to posA so the press returns.
/// </summary>
public class roofPress01 : MonoBehaviour {

	public GameObject press;
	public GameObject posA;
	public GameObject posB;
	public AudioClip[] audioClips;
	public float speed = 6;
	private GameObject targetPosition;
	public float delay;
	private bool isPressReady;
	public ParticleSystem particles;
	public float particleDelay;
	// Use this for initialization
	void Start () {
		targetPosition = posA;
		isPressReady = true;
		
	}
	
	// Update is called once per frame
	void Update () {
		// MoveTowards lands exactly on its target once the remaining distance fits in one step, so
		// this test becomes true on arrival.
		if (press.transform.position == posB.transform.position)
		{
			ChangeTarget ();
		}
		
		press.transform.position = Vector3.MoveTowards(press.transform.position, targetPosition.transform.position, speed * Time.deltaTime);
	}
	
	void ChangeTarget ()
	{
		if (targetPosition == posA)
		{
			// Only the downward stroke plays particles and the hit sound; the return plays just
			// the first clip.
			Invoke("PlayParticles", particleDelay);
			targetPosition = posB;
			GetComponent<AudioSource>().PlayOneShot(audioClips[0]);
			Invoke("PlayHitSound", 0.1f);
		}
		else 
		{
			targetPosition = posA;
			GetComponent<AudioSource>().PlayOneShot(audioClips[0]);
		}
	}
	
	public void RunPress()
	{
		if (isPressReady == true)
		{
			isPressReady = false;
			// Readiness comes back after a fixed 1 second, however long delay or the stroke takes.
			Invoke("IsPressReadyTrue", 1);
			Invoke ("ChangeTarget", delay);
		}
		
	}
	
	void PlayHitSound ()
	{
		GetComponent<AudioSource>().PlayOneShot(audioClips[1]);
	}
	
	void IsPressReadyTrue ()
	{
		isPressReady = true;
	}
	
	void PlayParticles ()
	{
		if (particles != null)
		{
			particles.Play();
		}

		
	}
}
