using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Six-slot puzzle: the stick moves a frame over slots 0 to 5, A lights a slot and B unlights or
/// closes the puzzle.
/// </summary>
public class Level03_puzzle : MonoBehaviour
{
    private bool isTrigger;
    private int index;

    public GameObject[] buttons;
    public GameObject[] buttonFrames;
    public Transform puzzle;
    public Transform guiscripts;

    int litCount;

    public PlayerControllerTouchLayer toby;

    AudioSource tobyAudio;

	void Awake(){
		// Toby's audio is on the child named skeleton and is re-enabled when the puzzle closes.
		tobyAudio = toby.transform.Find ("skeleton").GetComponent<AudioSource> ();
	}

    void Start()
    {
        if (puzzle.gameObject.activeSelf == true)
        {
        }
    }

    void Update()
    {

        // Navigation, A and B only run while the puzzle is shown.
        if (puzzle.gameObject.activeSelf == true)
        {
            float input = Input.GetAxis("JoyStickL_GMF");

            if (Input.GetAxis("JoyStickL_GMF") != 0)
            {
                if (!isTrigger)
                {
                    if (input > 0)
                    {
                        buttonFrames[index].SetActive(false);
                        index += 1;

                        // Wraps 5 to 0 and 0 to 5, so both arrays need six entries.
                        if (index == 6)
                        {
                            index = 0;
                        }

                        buttonFrames[index].SetActive(true);
                    }

                    else
                    {
                        buttonFrames[index].SetActive(false);
                        index -= 1;

                        if (index == -1)
                        {
                            index = 5;
                        }

                        buttonFrames[index].SetActive(true);
                    }

                }

                isTrigger = true;
            }

            else
            {
                isTrigger = false;
            }

        }



        if (puzzle.gameObject.activeSelf && Input.GetKeyUp(KeyCode.JoystickButton0))
        {
            // litCount counts lit slots; A on a slot that is already lit changes nothing.
            if (litCount < 3 && !buttons[index].activeSelf)
            {
                buttons[index].SetActive(true);
                litCount++;
            }
            else
            {
                return;

            }

            // Solved when the three lit slots are 0, 2 and 5; it then plays the sound
            // and loads the next level.
            if (litCount == 3 && buttons[0].activeSelf && buttons[2].activeSelf && buttons[5].activeSelf)
            {
                GetComponent<AudioSource>().Play();
                Application.LoadLevel("Level04");
            }
        }

		if (puzzle.gameObject.activeSelf && Input.GetKeyUp (KeyCode.JoystickButton1)) {
			// B unlights the slot under the frame; with no slot lit it closes the puzzle and hands
			// control back to the player.
			if (litCount >= 1) {
				if (buttons [index].activeSelf) litCount--;
				buttons [index].SetActive (false);
			} else {
				puzzle.gameObject.SetActive (false);
				toby.enabled = true;
				tobyAudio.enabled = true;
			}
		}
	}
}
