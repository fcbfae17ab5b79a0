using UnityEngine;

public class GrenadeController : MonoBehaviour {

	public float explodeDelay = 3;
	/// <summary>
	/// The explosion; its copy is named "Destroyer", the name that bomberman_boxDestroyer counts.
	/// </summary>
	public GameObject explosionPF;

	void Start () {
		// toby_grenadeLauncher sets explodeDelay just after Instantiate, so the countdown starts
		// here and not in Awake.
		Invoke ("Explode", explodeDelay);
	}

	void Explode () {
		GameObject explosion = Instantiate (explosionPF, transform.position, Quaternion.identity);
		explosion.name = "Destroyer";
		Destroy (gameObject);
	}
}
