/*
 * Pushes the Rigidbody2D along X in the current direction each frame and clamps horizontal
 * velocity to minSpeed..maxSpeed. A trigger named "MoveSwitcher" reverses direction and mirrors
 * the scale, then ignores further switchers for two seconds.
 */
using UnityEngine;

public class L06_creatureMoving : MonoBehaviour
{
	public float speed = 1f;
	public float maxSpeed = 3f;
	public float minSpeed;
	public int direction = 1;
	bool switchDelayed;

	void Start ()
	{

	}
	
	void Update ()
	{
		transform.GetComponent<Rigidbody2D> ().AddForce (Vector2.right * Time.deltaTime * speed * direction);
		float clampedX = Mathf.Clamp (transform.GetComponent<Rigidbody2D> ().velocity.x, minSpeed, maxSpeed);
		transform.GetComponent<Rigidbody2D> ().velocity = new Vector2 (clampedX, transform.GetComponent<Rigidbody2D> ().velocity.y);
		
	}

	void OnTriggerEnter2D(Collider2D other){
		if(other.name == "MoveSwitcher"){
			if(switchDelayed == false){
				switchDelayed = true;
				// The two-second lockout stops a switcher that stays overlapped from flipping the
				// direction back straight away.
				Invoke("SwitchDelayedTrue",2);	
				direction = -direction;
				Flip ();
			}
		}
	}

	public void PlayWalkSound(){
		if (GetComponent<AudioSource> () != null) {
			GetComponent<AudioSource> ().Play ();
		}
	}

	/// <summary>
	/// Clears switchDelayed, so direction switches are accepted again.
	/// </summary>
	void SwitchDelayedTrue(){
		switchDelayed = false;
	}

	void Flip(){
		Vector3 theScale = transform.localScale;
		theScale.x *= -1;
		transform.localScale = theScale;
	}
}
