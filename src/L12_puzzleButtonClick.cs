/*
 * Runs a puzzle button with four states. Each press fires the Animator trigger animClickN for the
 * current state, then advances the state in the order 1, 2, 3, 4, 1, and asks PuzzlePanel to run
 * CombinationCheck. Start scrambles the button with one to three silent steps. OnLeftClick, which
 * is reached by message, and PushButton, which L12_puzzleController calls, use the same press
 * logic. During a press isAnimating is set and the button is drawn at sortingOrder 2. After 0.3 s
 * SortingLayerBackToOne restores order 3 and accepts input again.
 */
using UnityEngine;

public class L12_puzzleButtonClick : MonoBehaviour {

    Animator anim;
    bool isAnimating;

    public L12_puzzleShower PuzzlePanel;

	/// <summary>
	/// This holds the state the next press will animate. After a press it has already moved on by
	/// one step.
	/// </summary>
	public int actualPosition = 1;
	
    void Start () {
        anim = gameObject.GetComponent<Animator>();

        // The integer Random.Range excludes its maximum, so buttonRand is 1, 2 or 3. For example,
        // starting at 1 with a roll of 3 fires animClick1, animClick2 and animClick3, and leaves
        // actualPosition at 4.
        int buttonRand = Random.Range(1, 4);
        for (int i = 0; i < buttonRand; i++) {
            if (actualPosition == 1) {
                anim.SetTrigger("animClick1");
            } else if (actualPosition == 2) {
                anim.SetTrigger("animClick2");
            } else if (actualPosition == 3) {
                anim.SetTrigger("animClick3");
            } else if (actualPosition == 4) {
                anim.SetTrigger("animClick4");
            } else {
                // A value other than 1 to 4, for example one set in the inspector, plays
                // animClick1. Only the value 4 wraps.
                anim.SetTrigger("animClick1");
            }

            if (actualPosition == 4)
            {
                actualPosition = 1;
            }
            else 
            {
                actualPosition++;
            }
        }
    }

    void Update()
    {
        
    }

    void OnLeftClick()
    {
        // While isAnimating is set, presses are ignored, so clicks within 0.3 s of each other
        // count once.
        if (!isAnimating) {
            GetComponent<AudioSource>().Play();
            isAnimating = true;
            Invoke("SortingLayerBackToOne", 0.3f);
            transform.GetComponent<Renderer>().sortingOrder = 2;

            if (actualPosition == 1)
            {
                anim.SetTrigger("animClick1");
            }
            else if (actualPosition == 2)
            {
                anim.SetTrigger("animClick2");
            }
            else if (actualPosition == 3)
            {
                anim.SetTrigger("animClick3");
            }
            else if (actualPosition == 4)
            {
                anim.SetTrigger("animClick4");
            }
            else
            {
                anim.SetTrigger("animClick1");
            }

            if (actualPosition == 4)
            {
                actualPosition = 1;
            }
            else 
            {
                actualPosition++;
            }

            // The check runs after the state has advanced, so it sees the new actualPosition.
            PuzzlePanel.CombinationCheck();
        }
    }

    public void PushButton()
    {
        if (!isAnimating)
        {
            GetComponent<AudioSource>().Play();
            isAnimating = true;
            Invoke("SortingLayerBackToOne", 0.3f);
            transform.GetComponent<Renderer>().sortingOrder = 2;

            if (actualPosition == 1)
            {
                anim.SetTrigger("animClick1");
            }
            else if (actualPosition == 2)
            {
                anim.SetTrigger("animClick2");
            }
            else if (actualPosition == 3)
            {
                anim.SetTrigger("animClick3");
            }
            else if (actualPosition == 4)
            {
                anim.SetTrigger("animClick4");
            }
            else
            {
                anim.SetTrigger("animClick1");
            }

            if (actualPosition == 4)
            {
                actualPosition = 1;
            }
            else
            {
                actualPosition++;
            }

            PuzzlePanel.CombinationCheck();
        }


    }

    /// <summary>
    /// The Invoke string names this method, so renaming it would leave the button locked at order 2
    /// with isAnimating stuck.
    /// </summary>
    void SortingLayerBackToOne () {
        isAnimating = false;
        transform.GetComponent<Renderer>().sortingOrder = 3;
    }
}
