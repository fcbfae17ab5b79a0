/*
 * When the player enters the trigger, waits delay seconds, then plays the "leknuti" animation and
 * pushes the player up and away from the way it faces. It also disables the player's controller
 * for 1.6 s and plays its jump audio. Awake finds the player, falling back to the object named
 * "toby", and its "skeleton" animator.
 */
using UnityEngine;

public class Trigger_leknuti : MonoBehaviour {

    public PlayerControllerTouchLayer toby;
    public float delay;

    public bool OneUseOnly = true;

    private Animator tobyAnim;
    private Rigidbody2D tobyRB;
    private AudioSource tobyAudio;

	// Use this for initialization
	void Awake () {
        if (toby == null)
            toby = GameObject.Find("toby").GetComponent<PlayerControllerTouchLayer>();

        tobyAnim = toby.transform.Find("skeleton").GetComponent<Animator>();
        tobyRB = toby.GetComponent<Rigidbody2D>();
        tobyAudio = toby.GetComponent<AudioSource>();
	}

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            // Each entry schedules its own call. With OneUseOnly set, the isFiredAlready check in
            // Leknout stops any call after the first.
            Invoke("Leknout", delay);
        }
    }

    bool isFiredAlready;
    void Leknout()
    {
        if (isFiredAlready)
            return;

        if (OneUseOnly)
            isFiredAlready = true;

        tobyAnim.SetTrigger("leknuti");
        tobyAnim.SetFloat("Speed", 0);

        if (toby.facingRight)
            tobyRB.AddForce(new Vector2(-1000, 600));
        else
            tobyRB.AddForce(new Vector2(1000, 600));

        toby.enabled = false;

        Invoke("tobyEnabledTrue", 1.6f);

        toby.PlayJumpAudio();
    }

    void tobyEnabledTrue()
    {
        toby.enabled = true;

        if (OneUseOnly)
            Destroy(gameObject);
    }
}
