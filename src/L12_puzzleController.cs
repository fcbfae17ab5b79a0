/*
 * Drives the puzzle from gamepad, keyboard or on-screen input while PuzzlePanel.isPuzzleShowed and
 * _GM.TouchControllEnabled are both true. Horizontal input moves a 1-based cursor, positionNum,
 * across buttons with wrap-around. Use presses the selected button, and Jump hides the panel. Each
 * frame whiteHint is placed on the selected button. Rewired input and Unity's Input manager are
 * both read, and delayTimer limits cursor moves to one every 0.2 s.
 */
using UnityEngine;

public class L12_puzzleController : MonoBehaviour {

    public ControllType _GM;

    public L12_puzzleShower PuzzlePanel;

    public Transform whiteHint;

    public L12_puzzleButtonClick[] buttons;

    private Rewired.Player player;   
    public int playerId = 0; 

    /// <summary>
    /// The value ranges from 1 to buttons.Length, and callers subtract 1 to index the array.
    /// </summary>
    public int positionNum = 1;

    /// <summary>
    /// The timer starts at 1, so the cursor cannot move in the first second.
    /// </summary>
    float delayTimer = 1;


    void Awake () {
        player = Rewired.ReInput.players.GetPlayer(playerId);

        SpriteRenderer hint = whiteHint.GetComponent<SpriteRenderer>(); 
        // Whether the hint sprite is shown depends on the static _GAME_SETTINGS.touchControll
        // flag, which is read only here in Awake.
        if (_GAME_SETTINGS.touchControll == false) {
            hint.enabled = false;
        } else {
            hint.enabled = true;
        }
    }
	
	void Update () {
        // The countdown runs on every frame, including while the panel is hidden.
        delayTimer -= Time.deltaTime;

        MoveHint();
	}

    void MoveHint() {
        if (PuzzlePanel.isPuzzleShowed && _GM.TouchControllEnabled) {
            // This is an else-if chain, so at most one press happens per frame even when several
            // input sources report Use together.
            if (player.GetButtonDown("Use"))
            {
                PushButton();
            }
            else if (Input.GetButtonDown("USE"))
            {
                PushButton();
            }
            else if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("USE"))
            {
                PushButton();
            }

            // REWIRED
            if (player.GetAxisRaw("Move Horizontal") < -0.5f && delayTimer < 0)
            {
                // Resetting the timer blocks the three other direction checks later in this frame.
                // Holding left on four buttons therefore steps 1, 4, 3, 2 at one move per 0.2 s.
                delayTimer = 0.2f;

                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }
                

                // Moving left from the first button wraps to the last one.
                if (positionNum == 1)
                {
                    positionNum = buttons.Length;
                }
                else
                {
                    positionNum--;
                }
            }

            if (player.GetAxisRaw("Move Horizontal") > 0.5f && delayTimer < 0)
            {
                delayTimer = 0.2f;

                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }

                // Moving right from the last button wraps to 1.
                if (positionNum == buttons.Length)
                {
                    positionNum = 1;
                }
                else
                {
                    positionNum++;
                }
            }

            if (Input.GetAxisRaw("Horizontal") < -0.5f && delayTimer < 0)
            {
                delayTimer = 0.2f;

                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }

                if (positionNum == 1)
                {
                    positionNum = buttons.Length;
                }
                else
                {
                    positionNum--;
                }
            }

            if (Input.GetAxisRaw("Horizontal") > 0.5f && delayTimer < 0)
            {
                delayTimer = 0.2f;

                if (GetComponent<AudioSource>() != null)
                {
                    GetComponent<AudioSource>().Play();
                }

                if (positionNum == buttons.Length)
                {
                    positionNum = 1;
                }
                else
                {
                    positionNum++;
                }
            }

            // REWIRED
            if (player.GetButtonDown("Jump"))
            {
                print("close Puzzle");
                PuzzlePanel.HidePuzzlePanel();
            }
            else if (Input.GetButtonDown("JUMP")) 
            {
                print("close Puzzle");
                PuzzlePanel.HidePuzzlePanel();
            }
            

            // buttons must be non-empty, and positionNum must stay within 1..buttons.Length, or
            // this index throws.
            whiteHint.position = buttons[positionNum-1].transform.position;
        }
    }

    void PushButton() {
        buttons[positionNum-1].PushButton();
    }
}
