/*
 * Positions the map camera target. Under touch control it is placed once at the static touch
 * target and the camera start size is set to 5.5. Otherwise it follows the hint ring every frame.
 */
using UnityEngine;

public class Map_camTargetFollow : MonoBehaviour
{

	public Transform hintRing;
	public Transform camTargetTouch_static;
	bool touchControll;

	public cameraSizer camSize;
	void Awake ()
	{
		touchControll = _GAME_SETTINGS.touchControll;
		if (touchControll) {
			transform.position = camTargetTouch_static.position;
			camSize.startSize = 5.5f;
		}
	}

	void Update ()
	{
		if (!touchControll && hintRing != null) {
			if (transform.position != hintRing.position) {
				transform.position = hintRing.position;
			}
		}
	}
}
