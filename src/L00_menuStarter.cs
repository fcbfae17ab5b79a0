/*
 * Switches the scene into its menu state when the object named toby enters this trigger, and then
 * keeps the camera drifting slightly. Awake caches toby's controller, animator and camera follow
 * object, and reads the menu camera target from a child of this object. On entry, the trigger
 * freezes the player, hides the touch controls, shows the logo and button, resizes the camera and
 * moves the follow object to the menu target. Update then nudges the follow object to a random
 * point near that target about once per second. isMovingTarget acts as the gate, and an Invoke
 * clears it each time.
 */
using UnityEngine;

public class L00_menuStarter : MonoBehaviour {

	private GameObject toby;
	public GameObject LogoAndButton;
	public GameObject Logo;

	private PlayerControllerTouchLayer playerController;
	public GameObject touchControls;
	private Animator anim;
	private bool touchControll;

	private GameObject cameraToFollowObject;
	private Vector2 newCameraTarget;
	private Vector2 startCameraTargetPos;
	private bool isSwitchedToMenu;

	public GameObject cameraToChangeSize;

	/// <summary>
	/// Starts true, so no drift happens before the 4-second Invoke set up by the trigger clears it.
	/// </summary>
	private bool isMovingTarget = true;
	public float cameraShakeRange = 0.1f;

	void Awake () {
		toby = GameObject.Find ("toby");
		playerController = toby.GetComponent <PlayerControllerTouchLayer>();
		anim = toby.transform.Find ("skeleton").GetComponent <Animator> ();
		touchControll = GameObject.Find ("_GM").GetComponent <ControllType> ().TouchControllEnabled;
		cameraToFollowObject = toby.transform.Find ("cameraTobyFollowObject").gameObject;
		newCameraTarget = transform.Find ("cameraToFollowNewTarget").position;
		startCameraTargetPos = newCameraTarget;
	}

	void Update () {
		MoveFollowObject ();
	}

	void StartMenu () {
		print ("startMenu");
		LogoAndButton.SetActive (true);
	}

	void DisableTouchControlls (){
		if (touchControls != null) {
			touchControls.SetActive(false);
		}

	}

	void MoveFollowObject () {
	
		// Drift runs only after the menu switch and only while no one-second wait is pending.
		if (!isSwitchedToMenu || isMovingTarget) {
			return;
		}

		MovingTarget ();

	}

	void MovingTarget () {
		isMovingTarget = true;

		Invoke ("IsMovingTargetFalse", 1f);
		// Each axis is picked on its own, so with range 0.1 and a target at (3, 1) the point falls
		// anywhere inside (2.9–3.1, 0.9–1.1).
		Vector2 randomizedPos = new Vector2(Random.Range(startCameraTargetPos.x - cameraShakeRange, startCameraTargetPos.x + cameraShakeRange),
		                                    Random.Range(startCameraTargetPos.y - cameraShakeRange, startCameraTargetPos.y + cameraShakeRange));

		cameraToFollowObject.transform.position = randomizedPos;
	}

	void IsMovingTargetFalse () {
		isMovingTarget = false;
	}

	//triggers -------

	void OnTriggerEnter2D( Collider2D other ) {
		if (other.name == "toby") {

			PlayerPrefs.SetInt ("bb21d725xw7a", 1);

			isSwitchedToMenu = true;

			Invoke ("IsMovingTargetFalse", 4f);

			if (!playerController) {
				print ("NO PLAYERCONTROLLER ADDED!");}

			cameraToChangeSize.SendMessage ("SetCameraSize", 4f);


			// Zero speed and grounded are set so the animator shows toby standing while the
			// controller is off.
			anim.SetFloat ("Speed", 0f);
			anim.SetBool ("Ground", true);
            playerController.enabled = false;


			//prepinaam canvas tlacidiel
			DisableTouchControlls ();
			StartMenu ();
			Logo.SetActive (true);

			cameraToFollowObject.GetComponent <cameraTobyPositioning>().enabled = false;
			cameraToFollowObject.transform.position = newCameraTarget;
		}
	}
}
