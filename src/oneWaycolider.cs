/*
 * Turns off the platform's collider while toby stays inside this trigger and back on once toby
 * leaves. Update copies the flag to the collider each frame.
 */
using UnityEngine;

public class oneWaycolider : MonoBehaviour {
    public BoxCollider2D platform;
    public bool oneWay;

    void Start()
    {

    }

    void Update()
    {
        platform.enabled = !oneWay;
    }

    void OnTriggerStay2D(Collider2D other) //会持续执行
    {
        if (other.name == "toby")
        {
            oneWay = true;
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            oneWay = false;
        }
    }
}
