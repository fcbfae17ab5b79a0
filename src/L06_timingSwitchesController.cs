/*
 * Unlocks the ceiling door once both switches read on in the same frame. Since each switch turns
 * itself off after its delay, the two presses must fall inside that window. Until then each door
 * light and light circle mirrors its own switch; after unlocking, the switches no longer update
 * the lights.
 */
using UnityEngine;

public class L06_timingSwitchesController : MonoBehaviour
{
	public L06_switch switch1;
	public L06_switch switch2;
	public L00_paka ceilingDoorSwitch;
	public L06_CeilingDoor ceilingDoor;
	public SpriteRenderer doorLight1;
	public SpriteRenderer doorLight2;
	public Color colorOff;
	public Color colorOn;
	public bool unlockDoor;
	public GameObject lightCircle1;
	public GameObject lightCircle2;

	void Update ()
	{
		if (switch1.isSwitchOn && switch2.isSwitchOn) {
			UnlockDoor ();
			lightCircle1.SetActive (true);
			lightCircle2.SetActive (true);
		}
		if (!unlockDoor) {
			if (switch1.isSwitchOn) {
				doorLight1.color = colorOn;
				lightCircle1.SetActive (true);
			}
			if (!switch1.isSwitchOn) {
				doorLight1.color = colorOff;
				lightCircle1.SetActive (false);
			}
			if (switch2.isSwitchOn) {
				doorLight2.color = colorOn;
				lightCircle2.SetActive (true);
			}
			if (!switch2.isSwitchOn) {
				doorLight2.color = colorOff;
				lightCircle2.SetActive (false);
			}
		}
	}

	void UnlockDoor ()
	{
		unlockDoor = true;
		doorLight1.color = colorOn;
		doorLight2.color = colorOn;
		ceilingDoorSwitch.isPakaActive = true;
	}
}
