/*
 * Update slides the arrow toward targetPos every frame at speed units per second, so shooting and
 * reloading only swap the target between posA and posB. ShotArrow fires once until Reload clears
 * isShotted, and it waits delay seconds first when delay is positive. Shot shows the arrow, plays
 * effects and keeps the arrow's collider on for 0.4 seconds.
 */
using UnityEngine;

public class ArrowTrap : MonoBehaviour {

    public Transform arrow;
    public Transform posA;
    public Transform posB;
    BoxCollider2D collider;
    Transform targetPos;

    [Range(10, 50)] public float speed;
    [Range(0, 20)] public float delay;
    public float reloadDelay = 5f;
    float delayOffCollider = 0.4f;

    public ParticleSystem particles;


    Animator anim;

    bool isShotted;



    SpriteRenderer arrowSprite;

    public AudioClip L07_arrow;

    public bool reload;
    public bool trigger;
    public bool removeArrowParentAfterShot;
    // Use this for initialization
    void Awake () {
        collider = arrow.GetComponent<BoxCollider2D>();
        targetPos = posA;
        anim = GetComponent<Animator>();
        arrowSprite = arrow.GetComponent<SpriteRenderer>();
        
    }

    // Update is called once per frame
    void Update() {
        // trigger is a public flag consumed on the next frame, giving the same result as calling
        // ShotArrow.
        if (trigger)
        {
            trigger = false;
            ShotArrow();
        }
        arrow.localPosition = Vector2.MoveTowards(arrow.localPosition, targetPos.localPosition, Time.deltaTime * speed);
    }

    public void ShotArrow()
    {
        if (!isShotted)
        {
            isShotted = true;
            if (delay > 0)
            {
                Invoke("Shot", delay);
            }
            else
            {
                Shot();
            }
        }
    }
    void Shot()
    {
        arrow.gameObject.GetComponent<SpriteRenderer>().enabled = true;
        GetComponent<AudioSource>().PlayOneShot(L07_arrow);
        particles.Play();
        anim.SetTrigger("shot");
        collider.enabled = true;
        targetPos = posB;
        Invoke("TurnOffCollider", delayOffCollider);
        // Without reload the trap fires a single time, since nothing else clears isShotted.
        if (reload)
            Invoke("Reload", reloadDelay);
        if (removeArrowParentAfterShot)
            Invoke("RemoveArrowParent", 0.1f);
    }

    void RemoveArrowParent()
    {
        // This detaches and raises the trap object itself by 0.4 units, not the arrow.
        transform.parent = null;
        transform.position = new Vector2(transform.position.x, transform.position.y + 0.4f);
    }
    void TurnOffCollider()
    {
        collider.enabled = false;
    }

    void Reload()
    {
        isShotted = false;
        // The sprite stays hidden for one second while the arrow returns toward posA, then Alpha
        // shows it again.
        arrowSprite.enabled = false;
        targetPos = posA;
        Invoke("Alpha", 1);
    }
    void Alpha()
    {
        arrowSprite.enabled = true;
    }
    
}
