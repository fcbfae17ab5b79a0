/*
 * Puts the player into mineCart when the object named toby enters this trigger.
 */
using UnityEngine;

public class L16_stepIntoChecker : MonoBehaviour
{
	public L16_cartController mineCart;

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby")
			mineCart.StepIntoTheCart ();
	}


}
