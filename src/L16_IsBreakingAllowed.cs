/*
 * Sets the cart's isBreakingAllowed while the object named toby is inside this trigger, and clears
 * it when toby leaves.
 */
using UnityEngine;

public class L16_IsBreakingAllowed : MonoBehaviour
{
	public L16_cartController cartController;	

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby")
			cartController.isBreakingAllowed = true;
	}

	private void OnTriggerExit2D (Collider2D other)
	{
		if (other.name == "toby")
			cartController.isBreakingAllowed = false;
	}
}
