using UnityEngine;

public class cameraSizerCollider : MonoBehaviour {

    public GameObject cameraToChangeSize;
    public float newSize;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            // Sent by name, so the target needs a SetCameraSize(float) method. It fires on every
            // entry.
            cameraToChangeSize.SendMessage("SetCameraSize", newSize);
        }
    }
}
