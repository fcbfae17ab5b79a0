/*
 * Eases the attached camera's orthographic size toward a target every frame. SetCameraSize changes
 * the target, and Start sets the target to startSize, or 3.5 when startSize is 0.
 */
using UnityEngine;

public class cameraSizer : MonoBehaviour {

    public float sizeSpeed;
    public float startSize;

    private float actualCameraSize;

	// Use this for initialization
	void Start () {
        if (startSize == 0)
            startSize = 3.5f;

        // This check keeps a target that SetCameraSize set before Start ran.
        if (actualCameraSize == 0)
            actualCameraSize = startSize;
	}
	
	// Update is called once per frame
	void Update () {
        GetComponent<Camera>().orthographicSize = Mathf.Lerp(GetComponent<Camera>().orthographicSize, actualCameraSize, sizeSpeed);
	}

    public void SetCameraSize(float newSize)
    {
        actualCameraSize = newSize;

    }
}
