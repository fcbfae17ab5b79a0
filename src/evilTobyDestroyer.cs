/*
 * Destroys any object named evilToby that enters this trigger.
 */
using UnityEngine;

public class evilTobyDestroyer : MonoBehaviour {
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "evilToby")
        {
            Destroy(other.gameObject);
        }

    }
}
