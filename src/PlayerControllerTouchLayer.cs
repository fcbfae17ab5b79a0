/*
 * Moves a 2D platformer character. Update reads jump, use and direction input from Rewired, legacy
 * Input keys, a joystick axis and cross-platform buttons, and writes the shared move value.
 * FixedUpdate turns that value into Rigidbody2D horizontal velocity, sprite flips and Animator
 * parameters. The touch setting, read once in Start, decides whether FixedUpdate re-reads the
 * Rewired axis on every step or keeps the move value that MoveLeft, MoveRight or MoveStop last
 * set. Jumping is gated by two flags that Invoke timers restore: a short window after leaving the
 * ground and a cooldown between jumps. Both loops do nothing while UIStateCtr.IsLockKeyInput is
 * set.
 */
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine;
using System;
using Rewired;

[RequireComponent (typeof (Rigidbody2D))]
[RequireComponent (typeof (BoxCollider2D))]

public class PlayerControllerTouchLayer : MonoBehaviour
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
    public int playerId = 0;
    Rewired.Player player;

	private CameraEarthquake cameraShaker;
	private Transform targetForCameraFollow;
	private Vector2 origTargetForCamFollowPos;
	public float targetCamFollowLerpSpeed = 2f;
	public float targetCamFollowLerpDownOffset = 7f;
	private bool groundedPrevFrame;

	public float boredTimer = 10f;
	private bool bored2;
	/// <summary>
	/// isJumpNextDelay is false for jumpNextDelay seconds after each jump. isAbleToJump stays true
	/// while grounded and for 0.4 s after the feet leave the ground.
	/// </summary>
	private bool isJumpNextDelay = true;
	private bool isAbleToJump;
	private float jumpNextDelay = 0.5f;
    private bool isTrigger;
	void Awake()
	{
        // Every Rewired read below (Move Horizontal, Jump, Use) goes through this player.
        player = ReInput.players.GetPlayer(playerId);
		cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
		groundedPrevFrame = true;
		// The object needs a direct child with this name. Its starting local position is the rest
		// point that the camera target eases back to.
		targetForCameraFollow = transform.Find ("cameraTobyFollowObject");
		origTargetForCamFollowPos = targetForCameraFollow.localPosition;
		// Clears the shared near-button flag one second after spawn.
		Invoke ("IsPlayerAroundAnyObjectFalse", 1.0f);
		// The global setting replaces whatever maxSpeed was set in the Inspector.
		maxSpeed = _GAME_SETTINGS.playerMaxSpeed;
	}


	void Start () 
	{
		// Read only once, after Awake. Changing the ControllType later does not switch this
		// instance's control path.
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


    /// <summary>
    /// These three only set move and the walk flag. Velocity follows on the next FixedUpdate. In
    /// non-touch mode the Rewired axis overwrites move on that step.
    /// </summary>
    public void MoveRight()
    {
        move = 1;
		isPlayerPushingWalkButton = true;
    }

    public void MoveLeft()
    {
        move = -1;
		isPlayerPushingWalkButton = true;
    }

    public void MoveStop()
    {
        move = 0;
		isPlayerPushingWalkButton = false;
    }

	// A key released while the controller is off (a puzzle panel, a startle) is never seen, so
	// switching it off stops the move.
	void OnDisable()
	{
		MoveStop ();
	}
		
    public void ButtonUse()
    {
        
    }

    


    void FixedUpdate()
    {

		if (UIStateCtr.IsLockKeyInput) {
			return;
		}

		anim.SetBool ("facingRight", facingRight);

		// Eases the camera target back toward its rest point. For example, lerp speed 2 with a
		// 0.02 s step closes 4% of the remaining gap per step.
		targetForCameraFollow.localPosition = Vector2.Lerp (targetForCameraFollow.localPosition, origTargetForCamFollowPos, Time.deltaTime * targetCamFollowLerpSpeed);
//--------------------------Is character on ground-------------------
		grounded = Physics2D.OverlapCircle (groundCheck.position, groundRadius, whatIsGround);

		// The flag is refreshed every grounded step. The first airborne step schedules the clear
		// for 0.4 s later, and IsInvoking stops it from being rescheduled on every step after
		// that.
		if (grounded) {
			IsAbleToJumpTrue ();
		} else if (isAbleToJump && !grounded && !IsInvoking ("IsAbleToJumpFalse")) {
			Invoke ("IsAbleToJumpFalse", 0.4f);
		}

		anim.SetBool ("Ground", grounded);
		// A rising edge marks a landing. The camera target drops by the offset (7 by default) and
		// eases back up, and the landing trigger fires. groundedPrevFrame starts true, so the
		// first step never counts as a landing.
		if (grounded && !groundedPrevFrame) {
			targetForCameraFollow.localPosition = new Vector2 (targetForCameraFollow.localPosition.x, targetForCameraFollow.localPosition.y - targetCamFollowLerpDownOffset);
			anim.SetTrigger ("dopadNaZem");
		} else if (anim.GetCurrentAnimatorStateInfo (0).IsName ("toby_fallToGround2") || anim.GetCurrentAnimatorStateInfo (0).IsName ("walk") || anim.GetCurrentAnimatorStateInfo (0).IsName ("stand")) {
			anim.ResetTrigger ("dopadNaZem");
		}

		groundedPrevFrame = grounded;

		// isWind changes only when _GM has a WindGenerator. Otherwise it keeps its last value.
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
            // autoRun overrides the axis with full rightward input.
            move = player.GetAxisRaw("Move Horizontal");

			if (autoRun) {
				move = 1f;
			}


			if (move != 0) {
				isPlayerPushingWalkButton = true;
				// Platform speed is added to walking speed. For example, move -1, maxSpeed 2 and
				// platform 0.5 give -1.5.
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
				// With no input the body either stops horizontally or rides the platform. Vertical
				// velocity is always kept.
				isPlayerPushingWalkButton = false;
				if (!isOnSwingPlatform) {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, GetComponent<Rigidbody2D> ().velocity.y);
				} else {
					GetComponent<Rigidbody2D> ().velocity = new Vector2 (swingPlatformXvelocity, GetComponent<Rigidbody2D> ().velocity.y);
				}
			}
		}

		// The touch path has no zero branch. A move of 0 still gives 0, or just the platform
		// velocity.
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


		// While carried by a platform with no input, the walk animation is blocked, so the
		// platform's speed in the Speed parameter does not drive a walk cycle.
		if (isOnSwingPlatform && !isPlayerPushingWalkButton) {
			isWalkAnimAllowed = false;
		} else {
			isWalkAnimAllowed = true;
		}
		anim.SetBool ("isWalkAnimAllowed", isWalkAnimAllowed);
    }


    /// <summary>
    /// The gesture plays only when standing still on the ground, and at most once every 0.5 s.
    /// </summary>
    void EmptyUse()
    {
		print ("test");
        if (isPlayingEmptyUseClip || move != 0 || !grounded)
            return;
        
        isPlayingEmptyUseClip = true;
        Invoke("IsPlayingEmptyUseClipFalse", 0.5f);
        anim.SetTrigger("emptyUse");

        if (EmptyUseClips.Length > 0)
        {
            // The integer Random.Range excludes its maximum, so the index always falls inside the
            // array.
            int clipIndex = UnityEngine.Random.Range(0, EmptyUseClips.Length);
            // Pitch ends up between 0.9 and 1.05; the jump sound sets it back to 1.
            float randomPitch = UnityEngine.Random.Range(-0.1f, 0.05f);

            GetComponent<AudioSource>().pitch = 1f + randomPitch;
            GetComponent<AudioSource>().PlayOneShot(EmptyUseClips[clipIndex], 0.8f);
        }
        
    }

	/// <summary>
	/// Both flags must be set. Ground is set false on the animator right away, so the jump
	/// animation does not wait for the next ground check.
	/// </summary>
	public void Jump()
	{
		if (isJumpNextDelay && isAbleToJump && !isDeath) {
			isJumpNextDelay = false;
			Invoke ("IsJumpNextDelayTrue", jumpNextDelay);
			PlayJumpAudio ();
			anim.SetBool ("Ground", false);
			GetComponent<Rigidbody2D> ().AddForce (new Vector2 (0, jumpForce));
			anim.SetTrigger ("Jump");
		}
	}

    void Update()
    {
		if(UIStateCtr.IsLockKeyInput)
		{
			return;
		}

		anim.SetBool ("isDead", isDeath);
		SetBoredTimer ();

		#region KEYBOARD INPUT
		// In non-touch mode, Rewired Jump is read only here.
		if (!TouchControl && (player.GetButtonDown("Jump")) && !isDeath )
		{
            Jump();
		}

		// Joystick button 0 and the up arrow call Jump in either control mode. Jump itself refuses
		// while isDeath is set.
		if ((Input.GetKeyDown (KeyCode.JoystickButton0)) || (Input.GetKeyDown (KeyCode.UpArrow)) && !isDeath) {
			Jump ();
		}



		// isTrigger remembers that the axis is off zero, so MoveRight or MoveLeft runs only on the
		// first nonzero frame. Swinging across without passing zero keeps the first direction.
		float yAxis = Input.GetAxis ("JoyStickL_GMF");
		if (Input.GetAxis ("JoyStickL_GMF") != 0) {
			if (isTrigger == false) {
				if (yAxis > 0)
					MoveRight();
				else
					MoveLeft();
			}

			isTrigger = true;
		} else {
			// Only the axis returning to zero stops, so a touch move lasts until its own MoveStop.
			if (isTrigger)
				MoveStop ();
			isTrigger = false;
		}

		// A held arrow sets move on every frame, and the left arrow wins if both are held. The
		// release frame stops the movement.
		if(Input.GetKey(KeyCode.LeftArrow)) //Makes you Move Left
		{
			MoveLeft();
		}
		else if(Input.GetKey(KeyCode.RightArrow))
		{
			MoveRight();
		}else if(Input.GetKeyUp(KeyCode.RightArrow) || Input.GetKeyUp(KeyCode.LeftArrow)){
			MoveStop();      
		}

		if(Input.GetKeyDown(KeyCode.UpArrow)){

		}
		#endregion

        // Read every frame, where a press lasts, for touch and non-touch control alike; the shared
        // flag suppresses the gesture while the player is near an interactive button.
        if (player.GetButtonDown("Use") && !_GAME_SETTINGS.isPlayerAroundAnyButton)
        {
            EmptyUse();
        }
        if (CrossPlatformInputManager.GetButtonDown("USE") && !_GAME_SETTINGS.isPlayerAroundAnyButton)
        {
            EmptyUse();
        }

    }

	/// <summary>
	/// Counts down while standing still on the ground, and resets to 15 on any horizontal motion or
	/// when airborne. When it drops below zero it alternates between the Bored and Bored2 triggers.
	/// The first wait uses the Inspector value (10 by default), and later waits use 15.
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
    /// Mirrors the whole object by negating its x scale. This also mirrors its children, including
    /// groundCheck.
    /// </summary>
    public void Flip()
    {
        facingRight = !facingRight;
        Vector3 theScale = transform.localScale;
        theScale.x *= -1;
        transform.localScale = theScale;
    }


}
