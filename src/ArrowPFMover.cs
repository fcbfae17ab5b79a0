/*
 * Destroys this object 120 seconds after Start. If it first touches an object named _BlackGround,
 * _Square or Box03, it stops physics, disables its own and the destroyer collider, and detaches so
 * it stays there.
 */
using UnityEngine;

public class ArrowPFMover : MonoBehaviour {

    Rigidbody2D rigBody;
    BoxCollider2D boxCol;
    public BoxCollider2D destroyer;

	// Use this for initialization
	void Start () {
        rigBody = GetComponent<Rigidbody2D>();
        boxCol = GetComponent<BoxCollider2D>();
        Destroy(gameObject, 120f);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if(other.name == "_BlackGround" || other.name == "_Square" || other.name == "Box03")
        {
            rigBody.isKinematic = true;
            destroyer.enabled = false;
            boxCol.enabled = false;
            transform.parent = null;
        }
    }

}
