using UnityEngine;

/// <summary>
/// The level 15 wheels: each wheel's L15_puzzleKolicek shows 1 when the wheel stands at its wanted
/// position and 0 when not; all of them right unlocks the L15_puzzlePosuvnik slider.
/// </summary>
public class L15_puzzle : MonoBehaviour {

	public bool unlocked = false;

	public L15_puzzleKolecko[] wheels;
	public L15_puzzleKolicek[] kolicky;
	public int[] wantedPositions;

	void Start ()
	{
		CheckCombination ();
	}

	public void CheckCombination ()
	{
		bool allRight = true;
		for (int i = 0; i < wheels.Length; ++i) {
			if (wheels [i].position == wantedPositions [i]) {
				kolicky [i].SwitchKolicek (1);
			} else {
				kolicky [i].SwitchKolicek (0);
				allRight = false;
			}
		}

		if (allRight) unlocked = true;
	}
}
