/*
 * Moves a highlight across the puzzle's buttons, presses the highlighted one and closes the
 * puzzle. It runs only while the puzzle is open and the game manager has touch control enabled.
 * Horizontal input steps a 1-based index through positions with wraparound. A 0.2-second delay
 * spaces the steps. Use presses the matching button, Jump returns control and audio to toby, and
 * the white hint is drawn on the selected position each frame.
 */
using UnityEngine;

public class L03_puzzleHintController : MonoBehaviour {

	public ControllType _GM;
	public GameObject Puzzle;
	public Transform whiteHint;
	public Transform[] positions;
	/// <summary>
	/// 1-based: valid values run from 1 to positions.Length, and buttons and positions are indexed
	/// with positionNum - 1.
	/// </summary>
	public int positionNum = 1;
	public L03_puzzleButton[] buttons;
	/// <summary>
	/// Shared by all four axis checks; any step resets it to 0.2, which blocks the others until it
	/// drops below zero.
	/// </summary>
	private float delayTimer = 1f;
	
	public PlayerControllerTouchLayer toby;
	private AudioSource tobyAudio;

	private L03_puzzle puzzleController;

    public int playerId;
    private Rewired.Player player;
	
	void Awake () {
        player = Rewired.ReInput.players.GetPlayer(playerId);

		if (toby == null) {
			toby = GameObject.Find ("toby").GetComponent <PlayerControllerTouchLayer>();
		}

		tobyAudio = toby.transform.Find ("skeleton").GetComponent <AudioSource> ();

		puzzleController = Puzzle.GetComponent <L03_puzzle> ();

		SpriteRenderer whiteHintSR = whiteHint.GetComponent <SpriteRenderer>();

		// The white hint is shown only when the global touch-control setting is on.
		if (_GAME_SETTINGS.touchControll == false) {
			whiteHintSR.enabled = false;
		}

		else {
			whiteHintSR.enabled = true;
		}
	}

	void Update () {
		MoveHint ();
		delayTimer -= Time.deltaTime;

	}
	
	void MoveHint () {
		
		if(Puzzle.activeSelf && _GM.TouchControllEnabled) {
			
			// A solved puzzle stops all input, including closing and hint placement.
			if (puzzleController.puzzleOK) {
				return;
			}

            // At most one of the three USE sources presses a button per frame because of the else
            // chain.
            if (UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("USE"))
            {
                PushButton();
            }

            else if (player.GetButtonDown("Use"))
            {
                PushButton();
            }

            else if (Input.GetButtonDown("USE"))
            {
                PushButton();
            }

			// Stepping left from 1 wraps to the last slot; with 4 positions, 1 becomes 4.
			if (player.GetAxisRaw("Move Horizontal") < -0.5f && delayTimer < 0f) {
				delayTimer = 0.2f;
				GetComponent <AudioSource>().Play();
				if (positionNum == 1) {
					positionNum = positions.Length;
				}
				else { 
					positionNum--;
				}
			}

			if (player.GetAxisRaw("Move Horizontal") > 0.5f && delayTimer < 0f) {
				delayTimer = 0.2f;
				GetComponent <AudioSource>().Play ();

				// Stepping right from the last slot wraps back to 1; with 4 positions, 4 becomes
				// 1.
				if (positionNum == positions.Length) {
					positionNum = 1;
				}
				
				else { 
					positionNum++;
				}
			}

			// Unity's axis is checked after Rewired's, but the shared timer keeps a frame from
			// stepping twice.
			if (Input.GetAxisRaw("Horizontal") < -0.5f && delayTimer < 0f) {
				delayTimer = 0.2f;
				GetComponent <AudioSource>().Play();
				if (positionNum == 1) {
					positionNum = positions.Length;
				}
				else { 
					positionNum--;
				}
			}
			
			if (Input.GetAxisRaw("Horizontal") > 0.5f && delayTimer < 0f) {
				delayTimer = 0.2f;
				GetComponent <AudioSource>().Play ();
				
				if (positionNum == positions.Length) {
					positionNum = 1;
				}
				
				else { 
					positionNum++;
				}
			}

            // Closing hides the puzzle and turns toby's controller and skeleton audio back on.
            if (player.GetButtonDown("Jump"))
            {
                print("close Puzzle");
                Puzzle.SetActive(false);
                toby.enabled = true;
                tobyAudio.enabled = true;
            }

            else if (Input.GetButtonDown("JUMP"))
            {
                print("close Puzzle");
                Puzzle.SetActive(false);
                toby.enabled = true;
                tobyAudio.enabled = true;
            }
			
			// Updated every frame, even on the frame the puzzle closes.
			whiteHint.position = positions[positionNum-1].position;
		}
	}
	
	void PushButton () {
		buttons [positionNum - 1].PushButton ();
	}


}
