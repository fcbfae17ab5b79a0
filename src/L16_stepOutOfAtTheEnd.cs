/*
 * The first time toby enters this trigger, moves the cart's step out point to newPos; later
 * entries change nothing.
 */
using UnityEngine;

public class L16_stepOutOfAtTheEnd : MonoBehaviour
{
	public Transform stepOutPosition;
	public Vector2 newPos;
	private bool isPositionChanged = false;

	private void OnTriggerEnter2D (Collider2D other)
	{
		if (other.name == "toby" && !isPositionChanged)
		{
			isPositionChanged = true;
			stepOutPosition.localPosition = newPos;
		}
	}
}
