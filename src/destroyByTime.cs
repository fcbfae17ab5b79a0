using UnityEngine;

public class destroyByTime : MonoBehaviour {

    public float time;

	// Use this for initialization
	void Start () {
        // time is in seconds counted from Start. A time of 0 destroys the object at the end of the
        // frame.
        Destroy(gameObject, time);
	}
}
