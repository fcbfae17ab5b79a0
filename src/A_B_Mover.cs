/*
 * Moves this object each frame toward one of two target transforms by local position, and swaps
 * the target whenever MoveTransform runs: from autostart after 0.5 seconds, from the trigger flag
 * or from an outside call.
 */
using UnityEngine;

public class A_B_Mover : MonoBehaviour {

    public Transform posA;
    public Transform posB;
    Transform targetPos;
    public float moveSpeed = 1f;
    public bool lerpMove;

    public bool autostart;
    public bool trigger;
    // Use this for initialization
    void Start ()
    {
        targetPos = posA;
        if(autostart)
            Invoke("MoveTransform", 0.5f);
    }

    void Update()
    {
        // The AudioSource is audible only while the object is away from its target, so it sounds
        // during motion.
        if (transform.localPosition != targetPos.localPosition)
            GetComponent<AudioSource>().volume = 1;
        else
            GetComponent<AudioSource>().volume = 0;

        if (trigger)
        {
            trigger = false;
            MoveTransform();
        }
        if (lerpMove)
        {
            // Lerp covers a fraction of the remaining gap each frame and slows near the target,
            // while MoveTowards moves at most moveSpeed units per second.
            transform.localPosition = Vector2.Lerp(transform.localPosition, targetPos.localPosition, Time.deltaTime * moveSpeed);
        }
        else
        {
            transform.localPosition = Vector2.MoveTowards(transform.localPosition, targetPos.localPosition, Time.deltaTime * moveSpeed);
        }

    }
    public void MoveTransform()
    {
        if (targetPos == posA)
        {
            targetPos = posB;
        }
        else
        {
            targetPos = posA;
        }
    }
}
