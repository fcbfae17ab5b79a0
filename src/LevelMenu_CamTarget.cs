/*
 * Starting two seconds after Awake, and every two seconds after that, jitters the object to a
 * random point within 0.06 units per axis of its starting position. Assigning a Vector2 sets z to
 * 0.
 */
using UnityEngine;

public class LevelMenu_CamTarget : MonoBehaviour
{

	Vector2 origPos;

	void Awake ()
	{
		origPos = transform.position;
		InvokeRepeating ("ChangePos", 2, 2);
	}


	void ChangePos ()
	{
		transform.position = new Vector2 (origPos.x + Random.Range (-0.06f, 0.06f), origPos.y + Random.Range (-0.06f, 0.06f));
	}
}
