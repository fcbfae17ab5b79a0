/*
 * Lowers a floor platform two units once MoveElevator is called. Update keeps easing
 * floor.localPosition toward targetPos, which starts at the origin and switches to (0, -2). The
 * call also disables player control and can shake the camera.
 */
using UnityEngine;

public class L18_elevatorController : MonoBehaviour {

	public Transform floor;
    public PlayerControllerTouchLayer playerController;

	public bool isElevatorMoving;
	public float moveSpeed = 1f;


	private Vector2 targetPos;
	private Vector2 posA;
	private Vector2 posB;
    CameraEarthquake cameraShaker;
    public bool  camShake;
    public float camShakeDelay;
    public float camShakeStrength;
    public float camShakeDrag;


	void Start () {
		posA = new Vector2(0f, 0f);
		posB = new Vector2(0f, -2f);
		targetPos = posA;
        // Camera.main must carry CameraEarthquake whenever camShake is set.
        cameraShaker = Camera.main.GetComponent<CameraEarthquake>();
	}


	void Update () {
		Moving();
	}

	void Moving() {
		// At moveSpeed 1, the two-unit drop takes two seconds.
		floor.localPosition = Vector2.MoveTowards(floor.localPosition, targetPos, Time.deltaTime * moveSpeed);
	}

// public
	public void MoveElevator() {
		if (GetComponent<AudioSource>() != null) {
			GetComponent<AudioSource>().Play();
		}
        if (camShake) {
            cameraShaker.ShakeCam(camShakeDelay, camShakeStrength, camShakeDrag);
        }
		playerController.enabled = false;
		isElevatorMoving = true;
		targetPos = posB;
	}
}
