/*
 * Lets the player switch controlledObject while standing in this trigger. Entering turns the
 * button's shadow sprite off and shows a hint, and leaving reverses both. The touch hint or the
 * arrow hint is used, depending on the touch-control flag. While the player is inside, a Rewired
 * "Use" press or the legacy "ButtonDown" input sends "Switch".
 */
using UnityEngine;

using Rewired;

public class elevatorController02 : MonoBehaviour {

    public GameObject buttonShadow;

    public GameObject _GM;
    public GameObject controlledObject;
    public GameObject hintArrow;
    public GameObject hintTouch;
    private bool isPlayerAround = false;
    private bool TouchControllEnabled;

    public int playerId = 0;
    private Player player;

	// Use this for initialization
	void Start () {
        player = ReInput.players.GetPlayer(playerId);

        // Read once here, so the hint choice does not follow later changes to the control type.
        TouchControllEnabled = _GM.GetComponent<ControllType>().TouchControllEnabled;
    }
	
	// Update is called once per frame
	void Update () {
        // Because of the else if, one frame sends Switch at most once, even when both inputs fire.
        if (player.GetButtonDown("Use") && isPlayerAround)
        {
            controlledObject.SendMessage("Switch");
        }
        else if (Input.GetButtonDown("ButtonDown") && isPlayerAround)
        {
            controlledObject.SendMessage("Switch");
        }
	}

    /// <summary>
    /// Any collider entering counts, not only the player.
    /// </summary>
    void OnTriggerEnter2D()
    {
        isPlayerAround = true;
        LightOnOff(false);
        HintOn();
    }

    void OnTriggerExit2D()
    {
        isPlayerAround = false;
        LightOnOff(true);
        HintOff();
    }

    private void LightOnOff(bool OnOff)
    {
        buttonShadow.GetComponent<SpriteRenderer>().enabled = OnOff;
    }

    private void HintOn()
    {
        if (!TouchControllEnabled)
        {
            hintArrow.GetComponent<SpriteRenderer>().enabled = true;
        }
        if (TouchControllEnabled)
        {
            hintTouch.GetComponent<SpriteRenderer>().enabled = true;
        }
    }

    private void HintOff()
    {
        if (!TouchControllEnabled)
        {
            hintArrow.GetComponent<SpriteRenderer>().enabled = false;
        }
        if (TouchControllEnabled)
        {
            hintTouch.GetComponent<SpriteRenderer>().enabled = false;
        }
    }
}
