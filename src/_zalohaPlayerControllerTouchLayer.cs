/*
 * Moves a 2D platformer character. FixedUpdate checks ground contact and gets the move value,
 * reading the legacy Horizontal axis when touch control is off and otherwise using the public move
 * field as set. It then sets Rigidbody2D horizontal velocity, flips the sprite and feeds Animator
 * parameters. Update drives the dead flag, the idle bored animations, jumping on the JUMP button
 * in non-touch mode, and the USE button's empty-use gesture. Jumping needs two flags that Invoke
 * timers restore: a 0.4 s window after leaving the ground and a 0.5 s cooldown between jumps.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using System;
using Rewired;

[RequireComponent (typeof (Rigidbody2D))]
[RequireComponent (typeof (BoxCollider2D))]

public class _zalohaPlayerControllerTouchLayer : MonoBehaviour
{
	public GameObject _GM;
	public GameObject skeleton;

	private bool TouchControl;

	public float maxSpeed = 2f;
	public bool facingRight = true;

	public bool grounded;
	private bool isWalkAnimAllowed;
	public float jumpForce = 300f;
	public float fallForce = 150f;
	public float groundRadius = 0.1f;
	public Transform groundCheck;
	public LayerMask whatIsGround;
	private Animator anim;
	public float move;
    public bool isHided;
	public bool isDeath;
	public bool isOnSwingPlatform;
	public bool isPlayerPushingWalkButton;
	public float swingPlatformXvelocity;
	public bool autoRun;

	public AudioClip jumpAudio;
	public AudioClip[] EmptyUseClips;
	private bool isPlayingEmptyUseClip;

	private CameraEarthquake cameraShaker;
	private Transform targetForCameraFollow;
	private Vector2 origTargetForCamFollowPos;
	public float targetCamFollowLerpSpeed = 2f;
	public float targetCamFollowLerpDownOffset = 7f;
	private bool groundedPrevFrame;

	public float boredTimer = 10f;
	private bool bored2;
	/// <summary>
	/// isJumpNextDelay is false during the cooldown after a jump. isAbleToJump stays true while
	/// grounded and for 0.4 s after leaving the ground.
	/// </summary>
	private bool isJumpNextDelay = true;
	private bool isAbleToJump;
	private float jumpNextDelay = 0.5f;

	void Awake()
	{
		// Camera.main must exist when Awake runs.
		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
		groundedPrevFrame = true;
		// The object needs a direct child with this name. Its starting local position is where the
		// camera target rests.
		targetForCameraFollow = transform.Find ("cameraTobyFollowObject");
		origTargetForCamFollowPos = targetForCameraFollow.localPosition;
		// Clears the shared near-button flag one second after spawn.
		Invoke ("IsPlayerAroundAnyObjectFalse", 1.0f);
	}


	void Start () 
	{
		// Read once, after Awake has run.
		TouchControl = _GM.GetComponent<ControllType>().TouchControllEnabled;

		anim = skeleton.GetComponent<Animator>();
	}

	#region Groundchecking
	void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
		Gizmos.DrawWireSphere (groundCheck.position, groundRadius);
	}

	void IsPlayerAroundAnyObjectFalse()
	{
		_GAME_SETTINGS.isPlayerAroundAnyButton = false;
	}

	void IsPlayingEmptyUseClipFalse()
	{
		isPlayingEmptyUseClip = false;
	}

	public void PlayJumpAudio()
	{
		GetComponent<AudioSource>().pitch = 1f;
		GetComponent<AudioSource>().PlayOneShot (jumpAudio);
	}

	void IsAbleToJumpTrue()
	{
		isAbleToJump = true;
	}

	void IsAbleToJumpFalse()
	{
		isAbleToJump = false;
	}

	void IsJumpNextDelayTrue()
	{
		isJumpNextDelay = true;
	}

	#endregion


    void FixedUpdate()

    {
		anim.SetBool ("facingRight", facingRight);

		// Eases the camera target toward its rest point by deltaTime times the lerp speed of the
		// remaining gap on each step.
		targetForCameraFollow.localPosition = Vector2.Lerp (targetForCameraFollow.localPosition, origTargetForCamFollowPos, Time.deltaTime * targetCamFollowLerpSpeed);
//--------------------------Is character on ground-------------------
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);

		// Refreshed every grounded step. The first airborne step schedules the clear once, and
		// IsInvoking stops it from being rescheduled.
		if (grounded) {
			IsAbleToJumpTrue ();
		} else if (isAbleToJump && !grounded && !IsInvoking ("IsAbleToJumpFalse")) {
			Invoke ("IsAbleToJumpFalse", 0.4f);
		}

		anim.SetBool ("Ground", grounded);
		// A rising edge means a landing. The camera target dips by the offset and eases back, and
		// the landing trigger fires. groundedPrevFrame starts true, so the first step is not
		// treated as a landing.
		if (grounded && !groundedPrevFrame) {
			targetForCameraFollow.localPosition = new Vector2 (targetForCameraFollow.localPosition.x, targetForCameraFollow.localPosition.y - targetCamFollowLerpDownOffset);
			anim.SetTrigger ("dopadNaZem");
		} else if (anim.GetCurrentAnimatorStateInfo (0).IsName ("toby_fallToGround2") || anim.GetCurrentAnimatorStateInfo (0).IsName ("walk") || anim.GetCurrentAnimatorStateInfo (0).IsName ("stand")) {
			anim.ResetTrigger ("dopadNaZem");
		}

		groundedPrevFrame = grounded;

		// Without a WindGenerator on _GM, isWind keeps its last value.
		if(_GM.GetComponent<WindGenerator>())
		{
			if(_GM.GetComponent<WindGenerator>().enabled == true)
			{
				anim.SetBool("isWind", true);
			}
			else
			{
				anim.SetBool("isWind", false);
			}
		}


//----------------------------------------KEYBOARD-------------------
		if (!TouchControl && !isDeath) {
            // Raw axis, with no smoothing. autoRun then forces full rightward input.
            move = Input.GetAxisRaw("Horizontal");

			if (autoRun) {
				move = 1f;
			}


			if (move != 0) {
				isPlayerPushingWalkButton = true;
				// Platform speed adds to walking speed. For example, move 1, maxSpeed 2 and
				// platform -0.5 give 1.5.
				if (isOnSwingPlatform) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (move * maxSpeed + swingPlatformXvelocity, GetComponent<Rigidbody2D> ().velocity.y);
				} else {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (move * maxSpeed, GetComponent<Rigidbody2D> ().velocity.y);
				}
				if (move > 0 && !facingRight)
					Flip ();
				else if (move < 0 && facingRight)
					Flip ();      
			} else {
				// With no input, horizontal velocity becomes zero or the platform's speed.
				isPlayerPushingWalkButton = false;
				if (!isOnSwingPlatform) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, GetComponent<Rigidbody2D> ().velocity.y);
				} else {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (swingPlatformXvelocity, GetComponent<Rigidbody2D> ().velocity.y);
				}
			}
		}

		// The touch path applies whatever move holds, including 0.
		if (TouchControl && !isDeath) {
			if (isOnSwingPlatform) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (move * maxSpeed + swingPlatformXvelocity, GetComponent<Rigidbody2D> ().velocity.y);
			} else {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (move * maxSpeed, GetComponent<Rigidbody2D> ().velocity.y);
			}
			if (move > 0 && !facingRight)
				Flip ();
			else if (move < 0 && facingRight)
				Flip ();      
		}


		anim.SetFloat ("Speed", Mathf.Abs (GetComponent<Rigidbody2D> ().velocity.x));
		anim.SetFloat ("vSpeed", GetComponent<Rigidbody2D> ().velocity.y);


		// Blocks the walk animation while carried by the platform without input, because Speed
		// would still be nonzero.
		if (isOnSwingPlatform && !isPlayerPushingWalkButton) {
			isWalkAnimAllowed = false;
		} else {
			isWalkAnimAllowed = true;
		}
		anim.SetBool ("isWalkAnimAllowed", isWalkAnimAllowed);
    }


    /// <summary>
    /// Plays only when standing still on the ground, and at most once every 0.5 s.
    /// </summary>
    void EmptyUse()
    {
        if (isPlayingEmptyUseClip || move != 0 || !grounded)
            return;
        
        isPlayingEmptyUseClip = true;
        Invoke("IsPlayingEmptyUseClipFalse", 0.5f);
        anim.SetTrigger("emptyUse");

        if (EmptyUseClips.Length > 0)
        {
            int clipIndex = UnityEngine.Random.Range(0, EmptyUseClips.Length);
            // Pitch ends up between 0.9 and 1.05.
            float randomPitch = UnityEngine.Random.Range(-0.1f, 0.05f);

            // The jump sound sets the pitch back to 1.
            GetComponent<AudioSource>().pitch = 1f + randomPitch;
            GetComponent<AudioSource>().PlayOneShot(EmptyUseClips[clipIndex], 0.8f);
        }
        
    }

    void Update()
    {
		anim.SetBool ("isDead", isDeath);
		SetBoredTimer ();

		#region KEYBOARD INPUT
		if (!TouchControl) {
			// Every jump condition is checked in one test. The cooldown starts at the same moment
			// the upward force is applied.
			if (isJumpNextDelay && isAbleToJump && Input.GetButtonDown ("JUMP") && !isDeath) {
				isJumpNextDelay = false;
				Invoke ("IsJumpNextDelayTrue", jumpNextDelay);
				PlayJumpAudio ();
				anim.SetBool ("Ground", false);
				GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, jumpForce));
				anim.SetTrigger ("Jump");
			}

			if (!grounded && Input.GetButtonUp ("JUMP")) {

			}
		}
		#endregion

        // The legacy and cross-platform USE buttons both trigger the gesture unless the player is
        // near a button. The 0.5 s guard in EmptyUse keeps both from firing it twice.
        if (Input.GetButtonDown("USE") && !_GAME_SETTINGS.isPlayerAroundAnyButton)
        {
            EmptyUse();
        }
        if (CrossPlatformInputManager.GetButtonDown("USE") && !_GAME_SETTINGS.isPlayerAroundAnyButton)
        {
            EmptyUse();
        }

    }

	/// <summary>
	/// Counts down only while standing still on the ground. When it drops below zero it alternates
	/// between the Bored and Bored2 triggers and restarts at 15.
	/// </summary>
	void SetBoredTimer() {
		if (GetComponent<Rigidbody2D> ().velocity.x == 0 && grounded == true) {
			boredTimer -= Time.deltaTime;
		} else {
			boredTimer = 15;
		}

		if (boredTimer < 0) {
			if (bored2) {
				anim.SetTrigger ("Bored2");
				bored2 = false;
			} else {
				anim.SetTrigger ("Bored");
				bored2 = true;
			}
			boredTimer = 15;
		}
	}

    /// <summary>
    /// Negating the x scale mirrors the object and all of its children.
    /// </summary>
    public void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }


}
