/*
 * A rescuable creature. Start hides it if its creatureNumber is already saved as rescued, and
 * looks up the player, rescue particles and saved-creatures GUI when they are unassigned. When the
 * player enters its trigger, it plays the rescue animation, plays its sound half a second later,
 * saves the rescue, updates the GUI, and destroys itself after destroyDelay.
 */
using UnityEngine;


public class SaveCreature : MonoBehaviour
{
	public GameObject toby;
	public float destroyDelay;
	public ParticleSystem part_rescue;
	public int creatureNumber;
	Animator anim;
	bool isPlayingRescueSound;
	GUI_SavedCreatures savedCreatures;

	void Start ()
	{
		
		// The PlayerPrefs key is "creature" followed by the number, for example creature3. A
		// missing key reads as 0, meaning not rescued.
		if (PlayerPrefs.GetInt ("creature" + creatureNumber) == 1) {
			gameObject.SetActive (false);
		}
		
		anim = gameObject.GetComponentInChildren<Animator> ();

		if (toby == null) {
			toby = GameObject.Find ("toby");
		}

		if (part_rescue == null) {
			part_rescue = transform.parent.parent.Find ("particle_rescue").GetComponent<ParticleSystem> ();
		}

		savedCreatures = GameObject.Find ("SavedCreatures").GetComponent<GUI_SavedCreatures> ();

	}

	void OnTriggerEnter2D (Collider2D collider)
	{
		// Matched by name, so any collider with the player's name counts.
		if (collider.name == toby.name) {
			anim.SetTrigger ("rescue");
			Invoke ("PlayRescueSound", 0.5f);
			Invoke ("DestroyInvoked", destroyDelay);
			// Saved immediately on contact, so the creature stays hidden on later loads even if
			// the scene ends before destroyDelay.
			PlayerPrefs.SetInt ("creature" + creatureNumber, 1);

			if (savedCreatures) {
				savedCreatures.ShowCreaturesGUI ();
			}
		}
	}

	public void PlayParticles ()
	{
		part_rescue.Play ();
	}

	void DestroyInvoked ()
	{
		Destroy (gameObject);
	}


	void PlayRescueSound ()
	{

		// Repeated trigger entries before destruction schedule more calls, but this flag lets the
		// sound play only once.
		if (!isPlayingRescueSound) {
			isPlayingRescueSound = true;
			GetComponent<AudioSource> ().Play ();
		}
	}

}
