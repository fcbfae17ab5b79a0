/*
 * Sends messageToSend to objectToControl when Use is pressed while toby is inside this trigger.
 * TouchControll, read from _GM's ControllType at Start, decides whether the on-screen
 * CrossPlatformInputManager button or Unity's Input button is read. The Rewired Use button is
 * always read.
 */
using UnityEngine;

public class L12_puzzleMiniPanel : MonoBehaviour {

    public GameObject _GM;

    public GameObject objectToControl;
    public string messageToSend;

    bool TouchControll;
    bool isPlayerAround;

    private Rewired.Player player;   
    public int playerId = 0; 


    void Start () {
        player = Rewired.ReInput.players.GetPlayer(playerId);
        
        // The value is copied once, so later changes to TouchControllEnabled are not seen here.
        TouchControll = _GM.GetComponent<ControllType>().TouchControllEnabled;
    }
	
	void Update () {
        // The else-if chain means only one SwitchPaka call happens per frame, even if several
        // inputs fire at once.
        if (player.GetButtonDown("Use") && isPlayerAround)
        {
            SwitchPaka();
        }
        else if (TouchControll && UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.GetButtonDown("USE") && isPlayerAround)
        {
            SwitchPaka();
        }
        else if (!TouchControll && Input.GetButtonDown("USE") && isPlayerAround){
            SwitchPaka();
        }
	}

    void SwitchPaka() {
        // If objectToControl is null, a press does nothing.
        if (objectToControl != null) {
            SendMessageToObject();
        }
    }

    void SendMessageToObject() {
        objectToControl.SendMessage(messageToSend);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Presence is tracked by exact name, so other colliders entering or leaving do not change
        // isPlayerAround.
        if (other.name == "toby")
        {
            isPlayerAround = true;
        }
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            isPlayerAround = false;
            // Leaving the trigger sends HidePuzzlePanel to objectToControl, when one is set.
            if (objectToControl != null)
                objectToControl.SendMessage("HidePuzzlePanel");
        }
    }
}
