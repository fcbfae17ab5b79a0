/*
 * Holds the symbol puzzle: three columns of five symbols step down by one on each MoveColumn call,
 * and two dials each turn between three angles. A symbol that reaches L18_puzzleMoveTrigger is
 * wrapped back to the top. positionA, positionB and positionC count each column's step from 1 to
 * 5, and after every move CheckCombination sets isCombinationOK, which the confirm button reads.
 * Update eases every symbol and dial toward its target each frame.
 */
using UnityEngine;

public class L18_puzzlePanelController : MonoBehaviour {

	public Transform button01;
	public Transform button02;

	/// <summary>
	/// Dial step counters, 1 to 3, advanced by ChangeButtonPosition.
	/// </summary>
	public int positionButton01;
	public int positionButton02;

	// positionA
	public Transform znak01;
	public Transform znak02;
	public Transform znak03;
	public Transform znak04;
	public Transform znak05;

	// positionB
	public Transform znak06;
	public Transform znak07;
	public Transform znak08;
	public Transform znak09;
	public Transform znak10;

	// positionC
	public Transform znak11;
	public Transform znak12;
	public Transform znak13;
	public Transform znak14;
	public Transform znak15;

	/// <summary>
	/// Column step counters, 1 to 5; each MoveColumn on a column adds one, and 5 wraps back to 1.
	/// </summary>
	public int positionA;
	public int positionB;
	public int positionC;

	/// <summary>
	/// Setting one of these in the Inspector runs a single step on the next frame and clears it.
	/// Only the first one set is handled in a frame.
	/// </summary>
	public bool trigger01;
	public bool trigger02;
	public bool trigger03;
	public bool isCombinationOK;

	public float rotateSpeed = 400f;

	private Quaternion but01Rotation01 = Quaternion.identity;
	private Quaternion but01Rotation02 = Quaternion.identity;
	private Quaternion but01Rotation03 = Quaternion.identity;
	private Quaternion but01TargetRotation;
	private Quaternion but02Rotation01 = Quaternion.identity;
	private Quaternion but02Rotation02 = Quaternion.identity;
	private Quaternion but02Rotation03 = Quaternion.identity;
	private Quaternion but02TargetRotation;

	/// <summary>
	/// MoveColumn needs isTimerActive, which SetDelayTimer raises every 0.3 seconds and a move
	/// clears, so columns advance at most once in each such window.
	/// </summary>
	private float delayTimer = 0.3f;
	public bool isTimerActive;

	// ZnakMover
	private float moveSpeed = 6f;
	/// <summary>
	/// Target local positions, one per symbol, seeded from the scene in Start. Moves change only
	/// these, and Moving slides the transforms after them at moveSpeed.
	/// </summary>
	private Vector2 targ01;
	private Vector2 targ02;
	private Vector2 targ03;
	private Vector2 targ04;
	private Vector2 targ05;
	private Vector2 targ06;
	private Vector2 targ07;
	private Vector2 targ08;
	private Vector2 targ09;
	private Vector2 targ10;
	private Vector2 targ11;
	private Vector2 targ12;
	private Vector2 targ13;
	private Vector2 targ14;
	private Vector2 targ15;

	void Start () {

		but01Rotation01.eulerAngles = new Vector3(0f, 0f, 0f);
		but01Rotation02.eulerAngles = new Vector3(0f, 0f, 143f);
		but01Rotation03.eulerAngles = new Vector3(0f, 0f, 233f);
		but02Rotation01.eulerAngles = new Vector3(0f, 0f, 21f);
		but02Rotation02.eulerAngles = new Vector3(0f, 0f, 147f);
		but02Rotation03.eulerAngles = new Vector3(0f, 0f, 235f);
		but01TargetRotation = but01Rotation01;
		but02TargetRotation = but02Rotation01;

		// The counters are reset to 1 whatever the Inspector holds, so they assume every column
		// and dial starts at its first step.
		positionButton01 = 1;
		positionButton02 = 1;

		positionA = 1;
		positionB = 1;
		positionC = 1;

		isCombinationOK = false;

		targ01 = znak01.localPosition;
		targ02 = znak02.localPosition;
		targ03 = znak03.localPosition;
		targ04 = znak04.localPosition;
		targ05 = znak05.localPosition;
		targ06 = znak06.localPosition;
		targ07 = znak07.localPosition;
		targ08 = znak08.localPosition;
		targ09 = znak09.localPosition;
		targ10 = znak10.localPosition;
		targ11 = znak11.localPosition;
		targ12 = znak12.localPosition;
		targ13 = znak13.localPosition;
		targ14 = znak14.localPosition;
		targ15 = znak15.localPosition;
	}


	void Update () {
		SetDelayTimer();
		if (trigger01) {
			ChangeButtonPosition(1);
			trigger01 = false;
			MoveColumn(1);
		} else if (trigger02) {
			trigger02 = false;
			MoveColumn(2);
		} else if (trigger03) {
			trigger03 = false;
			MoveColumn(3);
		}
		Moving();
		RotateButtons();
	}


	void SetDelayTimer() {
		delayTimer -= Time.deltaTime;
		if (delayTimer < 0) {
			delayTimer = 0.3f;
			isTimerActive = true;
		}
	}


	void CheckCombination() {
		// Only column steps 1, 2 and 5 solve it, and the dials play no part. From the start, one
		// move of column 2 and four of column 3 give 1, 2, 5.
		if (positionA == 1 && positionB == 2 && positionC == 5) {
			isCombinationOK = true;
		} else {
			isCombinationOK = false;
		}
	}


	void RotateButtons() {
		button01.rotation = Quaternion.RotateTowards(button01.rotation, but01TargetRotation, Time.deltaTime * rotateSpeed);
		button02.rotation = Quaternion.RotateTowards(button02.rotation, but02TargetRotation, Time.deltaTime * rotateSpeed);
	}

// public
	public void ChangeButtonPosition(int button) {
		if (button == 1) {
			if (positionButton01 == 3) {
				positionButton01 = 1;
			} else {
				positionButton01 += 1;
			}
			// The target angle cycles 0, 143, 233 degrees for dial 1 and 21, 147, 235 for dial 2.
			// It advances together with the counter, so step n matches the nth angle.
			if (but01TargetRotation == but01Rotation01) {
				but01TargetRotation = but01Rotation02;
			} else if (but01TargetRotation == but01Rotation02) {
				but01TargetRotation = but01Rotation03;
			} else if (but01TargetRotation == but01Rotation03) {
				but01TargetRotation = but01Rotation01;
			}
		} else if (button == 2) {
			if (positionButton02 == 3) {
				positionButton02 = 1;
			} else {
				positionButton02 += 1;
			}
			if (but02TargetRotation == but02Rotation01) {
				but02TargetRotation = but02Rotation02;
			} else if (but02TargetRotation == but02Rotation02) {
				but02TargetRotation = but02Rotation03;
			} else if (but02TargetRotation == but02Rotation03) {
				but02TargetRotation = but02Rotation01;
			}
		}
	}


	public void MoveColumn(int column) {
		// The call is ignored until the timer is armed, and a move disarms it.
		if (isTimerActive == false) {
			return;
		}

		if (isTimerActive) {
			isTimerActive = false;
		}

		if (column == 1) {
			// Each step lowers all five symbols of the column by 1.15 units. A symbol that enters
			// the move trigger's collider gets its target reset to the top by MoveZnakToTheTop.
			targ01.y -= 1.15f;
			targ02.y -= 1.15f;
			targ03.y -= 1.15f;
			targ04.y -= 1.15f;
			targ05.y -= 1.15f;
			if (positionA == 5) {
				positionA = 1;
			} else {
				positionA += 1;
			}

		} else if (column == 2) {
			targ06.y -= 1.15f;
			targ07.y -= 1.15f;
			targ08.y -= 1.15f;
			targ09.y -= 1.15f;
			targ10.y -= 1.15f;
			if (positionB == 5) {
				positionB = 1;
			} else {
				positionB += 1;
			}

		} else if (column == 3) {
			targ11.y -= 1.15f;
			targ12.y -= 1.15f;
			targ13.y -= 1.15f;
			targ14.y -= 1.15f;
			targ15.y -= 1.15f;
			if (positionC == 5) {
				positionC = 1;
			} else {
				positionC += 1;
			}
		}
		// Rechecked after every move, so isCombinationOK follows the latest column steps.
		CheckCombination();
	}
//.


	void Moving() {
		// Each Vector2 target converts to a Vector3 with z set to 0 when assigned.
		znak01.localPosition = Vector2.MoveTowards(znak01.localPosition, targ01, Time.deltaTime * moveSpeed);
		znak02.localPosition = Vector2.MoveTowards(znak02.localPosition, targ02, Time.deltaTime * moveSpeed);
		znak03.localPosition = Vector2.MoveTowards(znak03.localPosition, targ03, Time.deltaTime * moveSpeed);
		znak04.localPosition = Vector2.MoveTowards(znak04.localPosition, targ04, Time.deltaTime * moveSpeed);
		znak05.localPosition = Vector2.MoveTowards(znak05.localPosition, targ05, Time.deltaTime * moveSpeed);
		znak06.localPosition = Vector2.MoveTowards(znak06.localPosition, targ06, Time.deltaTime * moveSpeed);
		znak07.localPosition = Vector2.MoveTowards(znak07.localPosition, targ07, Time.deltaTime * moveSpeed);
		znak08.localPosition = Vector2.MoveTowards(znak08.localPosition, targ08, Time.deltaTime * moveSpeed);
		znak09.localPosition = Vector2.MoveTowards(znak09.localPosition, targ09, Time.deltaTime * moveSpeed);
		znak10.localPosition = Vector2.MoveTowards(znak10.localPosition, targ10, Time.deltaTime * moveSpeed);
		znak11.localPosition = Vector2.MoveTowards(znak11.localPosition, targ11, Time.deltaTime * moveSpeed);
		znak12.localPosition = Vector2.MoveTowards(znak12.localPosition, targ12, Time.deltaTime * moveSpeed);
		znak13.localPosition = Vector2.MoveTowards(znak13.localPosition, targ13, Time.deltaTime * moveSpeed);
		znak14.localPosition = Vector2.MoveTowards(znak14.localPosition, targ14, Time.deltaTime * moveSpeed);
		znak15.localPosition = Vector2.MoveTowards(znak15.localPosition, targ15, Time.deltaTime * moveSpeed);
	}

// public
	public void MoveZnakToTheTop(Transform znak) {
		// Matches the symbol by GameObject name. A name that matches none keeps its target, but
		// its transform still snaps up below.
		if (znak.name == "znak01") {
			targ01.y = 2.3f;
		} else if (znak.name == "znak02") {
			targ02.y = 2.3f;
		} else if (znak.name == "znak03") {
			targ03.y = 2.3f;
		} else if (znak.name == "znak04") {
			targ04.y = 2.3f;
		} else if (znak.name == "znak05") {
			targ05.y = 2.3f;
		} else if (znak.name == "znak06") {
			targ06.y = 2.3f;
		} else if (znak.name == "znak07") {
			targ07.y = 2.3f;
		} else if (znak.name == "znak08") {
			targ08.y = 2.3f;
		} else if (znak.name == "znak09") {
			targ09.y = 2.3f;
		} else if (znak.name == "znak10") {
			targ10.y = 2.3f;
		} else if (znak.name == "znak11") {
			targ11.y = 2.3f;
		} else if (znak.name == "znak12") {
			targ12.y = 2.3f;
		} else if (znak.name == "znak13") {
			targ13.y = 2.3f;
		} else if (znak.name == "znak14") {
			targ14.y = 2.3f;
		} else if (znak.name == "znak15") {
			targ15.y = 2.3f;
		}
		// Setting both the target and the transform to y = 2.3 makes the symbol jump straight to
		// the top, instead of sliding up across the panel.
		znak.localPosition = new Vector2(znak.localPosition.x, 2.3f);
	}
//.
}
