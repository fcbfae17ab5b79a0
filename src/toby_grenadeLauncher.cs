using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class toby_grenadeLauncher : MonoBehaviour {

	public Rigidbody2D grenadePF;
 	public float timer = 3;
 
 	public Vector2 direction;
 	public PlayerControllerTouchLayer toby;

 	public bool debugOn;
 
 	// Use this for initialization
 	void Start () {

 	}
 	
 	// Update is called once per frame
 	void Update () {
		// One press that both inputs report in the same frame throws one grenade.
		if (Input.GetButtonDown("USE"))
		{
			ThrowGrenade();
		}
		else if (CrossPlatformInputManager.GetButtonDown("USE"))
		{
			ThrowGrenade();
		}
 	}
 
 	public void ThrowGrenade()
 	{
		 Rigidbody2D GrenadeInstance = Instantiate(grenadePF, transform.position, Quaternion.identity);
		 Vector2 dir;

		 // The player's move value is added to the horizontal speed. For example, direction (4,6)
		 // facing left with move 1 gives (-3,6).
		 if (toby.facingRight == true)
		 {dir = new Vector2(direction.x + toby.move, direction.y);}
		 else
		 { dir = new Vector2(direction.x * -1 + toby.move, direction.y);}



		 GrenadeInstance.velocity = dir;
		 // Spin ignores facing. With direction.x 4 the spin is -1200 degrees per second.
		 GrenadeInstance.angularVelocity = direction.x * -300f;
 		 GrenadeInstance.gameObject.GetComponent<GrenadeController>().explodeDelay = timer;
 	}
}
