/*
 * Opens a puzzle panel when the assigned player collider enters this trigger, and closes it when
 * that collider leaves. While the panel is open, the player controller and its skeleton's
 * AudioSource are disabled. isPuzzleVisible makes HidePuzzle do nothing once the panel is closed.
 */
using UnityEngine;

public class puzzlePanelShowHide : MonoBehaviour {

    public Collider2D PlayerCollider;
    public GameObject puzzlePanel;
    public PlayerControllerTouchLayer toby;
    private AudioSource tobyAudio;
    public bool isPuzzleVisible;


	// Use this for initialization
	void Awake () {
        if (toby == null)
        {
            // Falls back to an object named "toby" found in the scene.
            toby = GameObject.Find("toby").GetComponent<PlayerControllerTouchLayer>();
        }
        // The player needs a child named "skeleton" with an AudioSource.
        tobyAudio = toby.transform.Find("skeleton").GetComponent<AudioSource>();
	}


    void OnTriggerEnter2D(Collider2D other)
    {
        // Only the assigned collider counts. The activeSelf check keeps the opening sound from
        // replaying while the panel is open.
        if ((puzzlePanel != null) && (other == PlayerCollider))
        {
            if (!puzzlePanel.activeSelf)
                ShowPuzzle();
        }
    }


    void OnTriggerExit2D(Collider2D other)
    {
        if ((puzzlePanel != null) && (other == PlayerCollider))
        {
            if (puzzlePanel.activeSelf)
                HidePuzzle();
        }
    }

    void ShowPuzzle()
    {
        isPuzzleVisible = true;
        GetComponent<AudioSource>().Play();
        puzzlePanel.SetActive(true);
        // Disabling the controller runs its OnDisable, which clears any held movement.
        toby.enabled = false;
        tobyAudio.enabled = false;
    }

    public void HidePuzzle()
    {
        if (!isPuzzleVisible)
            return;
        
        isPuzzleVisible = false;
        puzzlePanel.SetActive(false);
        toby.enabled = true;
        tobyAudio.enabled = true;
    }

    void Update()
    {
        if(isPuzzleVisible && !_GAME_SETTINGS.touchControll)
        {

        }
    }
	

}
