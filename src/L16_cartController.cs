/*
 * Runs the mine cart ride. StepIntoTheCart parents toby to the cart, freezes its controller and
 * physics, and points the camera at the cart; StepOutOfTheCart undoes this at stepOutPosition.
 * While the player rides, Update reads brake and exit input. FixedUpdate samples the cart's x
 * velocity and, when braking, applies brakeForce as angular drag on both wheels. Braking needs
 * both isBreakingAllowed, set by a trigger, and isBreaking, set from input or Breaking.
 */
using UnityEngine;

public class L16_cartController : MonoBehaviour
{
	public GameObject nonControllToby;
	public Camera2DFollow mainCamera;
	public Transform stepOutPosition;

	public Rigidbody2D wheel1;
	public Rigidbody2D wheel2; 
	public ParticleEmitter sparks1;
	public ParticleEmitter sparks2;

	public float brakeForce;
	public bool isBreakingAllowed = false;

	public MainAudioPlayer _mainAudioPlayer;

	private ControllType _GM;

	private bool isBreaking = false;
	private float cartVelocity;

	public int playerId = 0; // The Rewired player id of this character

	private Rewired.Player player; // The Rewired Player

	public bool isPlayerInCart = false;

	public L16_brakeSoundPlayer _brakeSoundPlayer;

	public GameObject toby;
	private Transform tobySkeleton;
	private PlayerControllerTouchLayer tobyController;
	private Animator tobyAnim;
	private Rigidbody2D tobyRigidbody;

	private void Awake ()
	{
		player = Rewired.ReInput.players.GetPlayer (playerId);
		_GM = GameObject.Find ("_GM").GetComponent<ControllType> ();

		sparks1.emit = false;
		sparks2.emit = false;

		tobySkeleton = toby.transform.Find ("skeleton").transform;
		tobyController = toby.GetComponent<PlayerControllerTouchLayer>();
		tobyAnim = tobySkeleton.GetComponent<Animator>();
		tobyRigidbody = toby.GetComponent<Rigidbody2D>();
	}

	private void Update ()
	{
		if (isPlayerInCart)
		{
			// When _GM.TouchControllEnabled is false, this Update leaves isBreaking alone, so only
			// Breaking changes it. Otherwise, holding the Horizontal axis left inside an allowed
			// zone brakes.
			if (!_GM.TouchControllEnabled)
			{
			} 
			else if (Input.GetAxisRaw ("Horizontal") < -0.5f && isBreakingAllowed)
				isBreaking = true;
			else
				isBreaking = false;	


			if (!_GM.TouchControllEnabled)
			{	

				// Exit needs a speed below 0.03. cartVelocity is the value from the last
				// FixedUpdate, and StepOutOfTheCart checks it again against 0.05.
				if (player.GetButtonDown ("Jump") && cartVelocity < 0.03f)
					StepOutOfTheCart ();
				else if (Input.GetButtonDown ("JUMP") && cartVelocity < 0.03f)
					StepOutOfTheCart ();
			} 
			else if (player.GetButtonDown ("Jump")  && cartVelocity < 0.03f)
				StepOutOfTheCart ();
			else if (Input.GetButtonDown ("JUMP") && cartVelocity < 0.03f)
				StepOutOfTheCart ();
		}
	}

	public void Breaking (bool breaking)
	{		
		isBreaking = breaking;
	}

	private void FixedUpdate ()
	{
		if (isPlayerInCart)
		{
			cartVelocity = GetComponent<Rigidbody2D> ().velocity.x;
			Debug.Log (isBreakingAllowed + string.Empty + isBreaking + " " + cartVelocity);
			// For example, braking at 0.8 gives drag and sparks, and braking at 0.3 gives drag
			// without sparks. With either flag off, drag returns to 0 and the brake sound stops.
			if (isBreakingAllowed && isBreaking && cartVelocity > 0.5f)
			{	
				_brakeSoundPlayer.PlaySound ();

				wheel1.angularDrag = brakeForce;
				wheel2.angularDrag = brakeForce;
				sparks1.emit = true;
				sparks2.emit = true;
			} 
			else if (isBreakingAllowed && isBreaking && cartVelocity <= 0.5f)
			{	
				_brakeSoundPlayer.PlaySound ();
				
				wheel1.angularDrag = brakeForce;
				wheel2.angularDrag = brakeForce;
				sparks1.emit = false;
				sparks2.emit = false;
			}
			else 
			{
				_brakeSoundPlayer.StopSound ();
				
				wheel1.angularDrag = 0.0f;
				wheel2.angularDrag = 0.0f;
				sparks1.emit = false;
				sparks2.emit = false;
			}
		}
	}

	public void StepIntoTheCart ()
	{
		print ("step IN");
		_mainAudioPlayer.PlaySound (6);
		isPlayerInCart = true;
		mainCamera.target = transform;
		mainCamera.damping = 0.2f;
		
		// Parenting makes toby ride with the cart. Kinematic mode keeps physics from moving toby,
		// and facing is forced to the right.
		toby.transform.parent = transform;
		toby.transform.localPosition = new Vector2 (-0.96f, 0.0f);
		tobyController.enabled = false;
		tobyRigidbody.isKinematic = true;
		tobyAnim.SetBool ("isWalkAnimAllowed", false);
		tobyAnim.SetBool ("Ground", true);
		tobyAnim.SetFloat ("Speed", 0.0f);
		toby.transform.rotation = transform.rotation;

		if (!tobyController.facingRight)
			tobyController.Flip();
	}

	public void StepOutOfTheCart ()
	{
		if (isPlayerInCart && cartVelocity < 0.05f)
		{
			print ("step OUT");
			_mainAudioPlayer.PlaySound (7);
			isPlayerInCart = false;
			// The camera goes back to the follow point under toby with slower damping.
			mainCamera.target = toby.transform.Find ("cameraTobyFollowObject");
			mainCamera.damping = 1;
			toby.transform.position = stepOutPosition.position;
			toby.transform.rotation = Quaternion.identity;
			toby.transform.parent = null;
			tobyController.enabled = true;
			tobyRigidbody.isKinematic = false;
		}
	}
}
