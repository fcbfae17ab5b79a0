/*
 * At Start, stores the current 2D gravity and sets the isOnSwingPlatform flag of the object named
 * "toby" to match stopWalkAnimInWind.
 */
using UnityEngine;

public class WindGenerator : MonoBehaviour
{

    Vector2 origGravity;
    public float WindPower = -3f;

    public bool stopWalkAnimInWind = true;

    // Use this for initialization
    void Start()
    {
        origGravity = Physics2D.gravity;
        if (stopWalkAnimInWind)
            GameObject.Find("toby").GetComponent<PlayerControllerTouchLayer>().isOnSwingPlatform = true;
        else
            GameObject.Find("toby").GetComponent<PlayerControllerTouchLayer>().isOnSwingPlatform = false;
    }

    void FixedUpdate()
    {
    }
}
