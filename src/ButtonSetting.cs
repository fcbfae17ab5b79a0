/*
 * Moves a highlight frame across three menu buttons with the left and right arrow keys or the left
 * stick, and clicks the highlighted button on confirm. Update does nothing while
 * UIStateCtr.IsLockKeyInput is set. Otherwise it reads keys and stick every frame, so both can
 * step in the same frame. index starts at 1, matching the frame that Start turns on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonSetting : MonoBehaviour
{
    public Transform guiscripts;
    public GameObject home;
    public GameObject[] btnObjs;
    public Button[] btns;
    private Transform gamepadIntro;
    private Transform restartConfirm;
    /// <summary>
    /// Latches a held stick: it is set while the axis is non-zero, so only the first frame steps,
    /// and it clears when the axis returns to zero.
    /// </summary>
    bool isTrriger;
    private int index = 1;

    PauseMenu pauseMenu;

    void Start()
    {
        GetHomeButtons();
        HomeBtnBeSelected();
        btnObjs[1].SetActive(true);

        pauseMenu = GetComponent<PauseMenu>();
    }

    void Update()
    {
        //按键控制是否加锁
        if (global::UIStateCtr.IsLockKeyInput)
        {
            return;
        }
        SelectBtnWithRemoteControll();
        SelecBtnWithGamePad();
    }

    void GetHomeButtons()
    {
        restartConfirm = transform.parent.Find("Canvas/RestartConfirmBG");
    }

    void SelecBtnWithGamePad()
    {
        float input = Input.GetAxis("JoyStickL_GMF");

        if (Input.GetAxis("JoyStickL_GMF") != 0)
        {
            if (!isTrriger)
            {
                // A negative axis steps left and any other non-zero value steps right. btnObjs and
                // btns need at least three entries, since the index wraps between 0 and 2; for
                // example, 0 going left becomes 2.
                if (input < 0)
                {
                    btnObjs[index].SetActive(false);
                    index -= 1;

                    if (index == -1)
                    {
                        index = 2;
                    }

                    btnObjs[index].SetActive(true);
                    btns[index].Select();
                }
                else
                {
                    btnObjs[index].SetActive(false);
                    index += 1;

                    if (index == 3)
                    {
                        index = 0;
                    }

                    btnObjs[index].SetActive(true);
                    btns[index].Select();
                }

            }
            isTrriger = true;
        }
        else
        {
            isTrriger = false;
        }

    }

    void SelectBtnWithRemoteControll()
    {
        if (Input.GetKeyUp(KeyCode.LeftArrow))
        {

            btnObjs[index].SetActive(false);
            index -= 1;

            if (index == -1)
            {
                index = 2;
            }

            btnObjs[index].SetActive(true);
            btns[index].Select();
        }

        if (Input.GetKeyUp(KeyCode.RightArrow))
        {

            btnObjs[index].SetActive(false);
            index += 1;

            if (index == 3)
            {
                index = 0;
            }

            btnObjs[index].SetActive(true);
            btns[index].Select();

        }


        // Return and Space are read through Input, while the other two checks go through
        // KeyInputCode. Any of them invokes the onClick of the button at index.
        if (Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Space) || KeyInputCode.GetKeyDown(KeyCode.JoystickButton0) || KeyInputCode.GetKeyDown((KeyCode)10))
        {
            btns[index].onClick.Invoke();
        }
    }

    void HomeBtnBeSelected()
    {
    }
}
