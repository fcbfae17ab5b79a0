/*
 * Sets this object's Rigidbody2D to a constant angular velocity every physics step, overriding any
 * spin that collisions add. directionRight true gives a positive, counterclockwise rate in degrees
 * per second.
 */
using UnityEngine;

public class _010_KolotocController : MonoBehaviour {

    public float rotateSpeed = 1;

    public bool directionRight = true;

    void FixedUpdate()
    {
        if (directionRight)
        {
            GetComponent<Rigidbody2D>().angularVelocity = rotateSpeed;
        }
        else
        {
            GetComponent<Rigidbody2D>().angularVelocity = -rotateSpeed;
        }
    }
}
