/*
 * Lowers this object by speed units per second in its own space while moveDown is set. It stops
 * once local y is no longer above minY. Each call to MoveDown plays an optional sound and toggles
 * the movement; nothing here moves the object back up.
 */
using UnityEngine;

public class L12_nextLevElevator : MonoBehaviour {

    public bool moveDown;

    public float speed = 1;

    public float minY = -5;

	void Start () {
		
	}

    void Update()
    {
        if (moveDown) {
            // The check happens before the step, so the last frame can move the object slightly
            // below minY.
            if (transform.localPosition.y > minY) {
                transform.Translate(Vector3.down * Time.deltaTime * speed);
            }   
        }
    }

    public void MoveDown()
    {
        if (GetComponent<AudioSource>() != null)
        {
            GetComponent<AudioSource>().Play();
        }

        moveDown = !moveDown;
    }
}
