/*
 * Drives the level-select screen. Awake reads the saved count of unlocked levels, hides the locked
 * buttons and puts the hint ring on the last unlocked one. Update then moves the ring with the
 * stick or arrow keys, pushes the ringed button on confirm and loads Level00 on back. position is
 * 1-based, so buttons[position - 1] is the current button.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class LevelSelect : MonoBehaviour
{
    public Transform guiscripts;
    public Transform hintRing;
    public int position = 1;
    public int unlockedLevels;
    public Transform[] buttons;
    private bool isTrigger;

    bool isMoveToNextAllowed = true;


    void Awake()
    {
		// An absent key (a new player) reads as one unlocked level.
		unlockedLevels = PlayerPrefs.GetInt("aa21d725xw7a", 1);
        // The ring starts on the highest unlocked level. unlockedLevels must be between 1 and
        // buttons.Length for buttons[position - 1] to exist.
        position = unlockedLevels;

        hintRing.localPosition = buttons[position - 1].localPosition;

        Color lockedColor = new Color(1, 1, 1, 0);
        Color unLockedColor = new Color(1, 1, 1, 1);

        for (int i = 0; i < buttons.Length; i++)
        {
            // Example: with 3 unlocked, buttons 0 to 2 are opaque and unlocked, and the rest are
            // fully transparent and locked.
            if (i > unlockedLevels - 1)
            {
                buttons[i].GetComponent<SpriteRenderer>().color = lockedColor;
                buttons[i].GetComponent<LevelMenu_Button>().isUnlocked = false;
            }
            else
            {
                buttons[i].GetComponent<SpriteRenderer>().color = unLockedColor;
                buttons[i].GetComponent<LevelMenu_Button>().isUnlocked = true;
            }
        }
    }

    void Update()
    {
        //按键控制是否加锁
        if (global::UIStateCtr.IsLockKeyInput)
        {
            return;
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton1) || Input.GetKeyDown(KeyCode.Escape))
        {
            Debug.Log("fanhui去首页");
            Application.LoadLevel("Level00");
        }

        if (Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp(KeyCode.Return) || KeyInputCode.GetKeyDown((KeyCode)10))
        {
            buttons[position - 1].GetComponent<LevelMenu_Button>().PushButton();
        }

        float input = Input.GetAxis("JoyStickL_GMF");

        // An arrow key overrides the stick for one frame only, because GetKeyDown is true just in
        // the press frame. The next frame's zero input then clears isTrigger.
        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            input = 1;
        }

        else if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            input = -1;
        }

        if (input != 0)
        {
            if (!isTrigger)
            {
                if (input < 0)
                {
                    MoveToNextButton(-1);
                    print(position);
                }
                else
                {
                    MoveToNextButton(1);
                    print(position);
                }

            }
            isTrigger = true;
        }
        else
        {
            isTrigger = false;
        }
    }
    void IsMoveAllowedTrue()
    {   
        isMoveToNextAllowed = true;
    }

    void MoveToNextButton(int direction)
    {
        // The 0.2-second cooldown set here spaces ring moves at least 0.2 seconds apart, even
        // across separate pushes. It starts before the direction is checked.
        if (!isMoveToNextAllowed) return;

        isMoveToNextAllowed = false;
        Invoke("IsMoveAllowedTrue", 0.2f);

        if (unlockedLevels > 1)
        {
            GetComponent<AudioSource>().Play();
        }

        if (direction == 1)
        {
            // Wraps within the unlocked levels only: with 3 unlocked, right from 3 goes to 1 and
            // left from 1 goes to 3.
            if (position == unlockedLevels)
            {
                position = 1;
            }
            else
            {
                position += 1;
            }

        }
        else if (direction == -1)
        {
            if (position == 1)
            {
                position = unlockedLevels;
            }
            else
            {
                position -= 1;
            }

        }
        else
        {
            return;
        }
        hintRing.localPosition = buttons[position - 1].localPosition;
    }

}
