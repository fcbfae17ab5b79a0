/*
 * Moves and tilts a crystal between three fixed spots. MoveCrystal and RotateCrystal each advance
 * a target through a three-step cycle, and every frame the crystal eases toward both targets.
 * Setting moveTrigger or rotateTrigger in the Inspector fires one step, and the flag then clears
 * itself.
 */
using UnityEngine;

public class L18_puzzleKrystalController : MonoBehaviour {

	public Transform crystal;
	public bool moveTrigger;
	public bool rotateTrigger;
	public float moveSpeed = 1f;

	private Vector2 posA;
	private Vector2 posB;
	private Vector2 posC;
	private Vector2 targetPosition;
	private Quaternion rotA = Quaternion.identity;
	private Quaternion rotB = Quaternion.identity;
	private Quaternion rotC = Quaternion.identity;
	private Quaternion targetRot = Quaternion.identity;


	void Start () {

		posA = new Vector2(8.3f, -0.09f);
		posB = new Vector2(8.8f, -0.09f);
		posC = new Vector2(9.3f, -0.09f);
		// The crystal starts in the middle, so successive MoveCrystal calls go to posC, then posA,
		// then back to posB.
		targetPosition = posB;

		rotA.eulerAngles = new Vector3(0f, 0f, 0f);
		rotB.eulerAngles = new Vector3(0f, 0f, -15f);
		rotC.eulerAngles = new Vector3(0f, 0f, 15f);
		targetRot = rotA;
	}


	void Update () {
		if (moveTrigger) {
			moveTrigger = false;
			MoveCrystal();
		}
		if (rotateTrigger) {
			rotateTrigger = false;
			RotateCrystal();
		}
		MoveAndRotate();
	}

// public
	public void MoveCrystal() {
		if (targetPosition == posA) {
			targetPosition = posB;
		} else if (targetPosition == posB) {
			targetPosition = posC;
		} else if (targetPosition == posC) {
			targetPosition = posA;
		}
	}


	public void RotateCrystal() {
		if (targetRot == rotA) {
			targetRot = rotB;
		} else if (targetRot == rotB) {
			targetRot = rotC;
		} else if (targetRot == rotC) {
			targetRot = rotA;
		}
	}
//.


	void MoveAndRotate() {
		crystal.localPosition = Vector2.MoveTowards(crystal.localPosition, targetPosition, Time.deltaTime * moveSpeed);
		// Rotation runs at twenty times moveSpeed in degrees per second, 20 at the default, so the
		// 15-degree tilt from rotA to rotB takes 0.75 seconds.
		crystal.localRotation = Quaternion.RotateTowards(crystal.localRotation, targetRot, Time.deltaTime * moveSpeed * 20f);
	}
}
