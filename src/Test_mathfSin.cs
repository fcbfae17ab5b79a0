using UnityEngine;

public class Test_mathfSin : MonoBehaviour {

    public float verticalSpeed,
        range;
    private Vector3 tempPosition = new Vector3();

    // Use this for initialization
	void Start () {

        tempPosition = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
        // Only y is overwritten, and x and z keep their Start values. y swings between -range and
        // +range around zero, not around the starting y.
        tempPosition.y = Mathf.Sin(Time.time * verticalSpeed) * range;
        transform.localPosition = tempPosition;
	}
}
