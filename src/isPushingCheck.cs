/*
 * Keeps toby's Animator isPushing bool true while a collider named isPushingCollider is inside
 * this trigger, and false after it leaves. The Animator is fetched from toby in Start.
 */
using UnityEngine;


public class isPushingCheck : MonoBehaviour
{

    private bool isPushing;
    public GameObject toby;

    private Animator anim;

    void Start()
    {
        anim = toby.GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "isPushingCollider")
        {
            anim.SetBool("isPushing", true);
        }
    }
    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "isPushingCollider")
        {
            anim.SetBool("isPushing", false);
        }
    }

}
