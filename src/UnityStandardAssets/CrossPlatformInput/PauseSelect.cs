/*
 * Runs the in-game pause panel. A menu key opens it through PauseMenu, the stick or arrow keys
 * cycle a highlight over three buttons, confirm acts on the highlighted one, and back closes the
 * innermost open panel. NowerSelect must fill btns and btnObjs before any selection; Start does
 * this and then highlights index 0. Selection runs on every unlocked frame, whether or not the
 * panel is shown. A PlayerPrefs key is also written every frame.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

namespace UnityStandardAssets.CrossPlatformInput
{
    public class PauseSelect : MonoBehaviour
    {
        public Transform pauseControll;
        public Transform guiScript;

        public Transform gamepadBG;
        public Image yesFrame;
        public Image noFrame;
        public Image gamepadFrame;

        public Button yesBtn;
        public Button noBtn;
        public Button gamepadBtn;

        /// <summary>
        /// Filled by NowerSelect in the order no, gamepad, yes, so index 0 is noBtn and index 2 is
        /// yesBtn.
        /// </summary>
        private GameObject[] btnObjs = new GameObject[3];
        private Button[] btns = new Button[3];

        bool isTrriger;
        private int index;

        /// <summary>
        /// Writes the same value every frame after Update. Start's HasKey check below reads this
        /// key.
        /// </summary>
        void LateUpdate()
        {
            //保存玩过游戏
            PlayerPrefs.SetInt("123宝", 10);
        }

        void Start()
        {
            NowerSelect();
            noBtn.Select();
            noFrame.gameObject.SetActive(true);

            //测试存储
            if (PlayerPrefs.HasKey("123宝"))
            {
                Debug.Log("已经玩过托比TV版");
            }
        }

        void Update()
        {
            //按键控制是否加锁
            if (UIStateCtr.IsLockKeyInput)
            {
                return;
            }

            SelecBtnInPause();

            // && binds tighter than ||, so the closed-panel test applies only to Escape, while
            // JoystickButton9 and Menu act even when the panel is shown. The return stops this
            // frame's Escape from reaching the close block below.
            if (Input.GetKeyUp(KeyCode.JoystickButton9) || Input.GetKeyUp(KeyCode.Menu) || Input.GetKeyUp(KeyCode.Escape) && pauseControll.gameObject.activeSelf == false)
            {
                GetComponent<AudioSource>().Play();
                guiScript.GetComponent<PauseMenu>().PauseGame();
                pauseControll.gameObject.SetActive(true);
                return;
            }

            // Each action needs the pause panel shown and the gamepad panel hidden. For example,
            // index 1 opens the gamepad panel, after which confirm only calls PauseGame again.
            if (Input.GetKeyUp(KeyCode.JoystickButton0) || Input.GetKeyUp(KeyCode.UpArrow))
            {
                if (index == 0 && pauseControll.gameObject.activeSelf == true && !gamepadBG.gameObject.activeSelf)
                {
                    pauseControll.gameObject.SetActive(false);
                    guiScript.GetComponent<PauseMenu>().UnPauseGame();
                    guiScript.GetComponent<ExitControll>().HideButtons();
                }

                else if (index == 1 && pauseControll.gameObject.activeSelf == true && !gamepadBG.gameObject.activeSelf)
                {
                    gamepadBG.gameObject.SetActive(true);
                    guiScript.GetComponent<PauseMenu>().PauseGame();
                }

                else if (index == 2 && pauseControll.gameObject.activeSelf == true && !gamepadBG.gameObject.activeSelf)
                {
                    pauseControll.gameObject.SetActive(false);
                    guiScript.GetComponent<PauseMenu>().PauseUnpause();
                    Application.LoadLevel("Level_Select");
                }

                else if (gamepadBG.gameObject.activeSelf)
                {
                    guiScript.GetComponent<PauseMenu>().PauseGame();
                }
            }

            // Back closes the innermost panel. If both panels are shown, it closes the gamepad
            // panel. Otherwise it closes the pause panel and unpauses the game, or closes a
            // gamepad panel shown without the pause panel.
            if (Input.GetKeyUp(KeyCode.JoystickButton1) || Input.GetKeyUp(KeyCode.Escape))
            {
                if (pauseControll.gameObject.activeSelf == true && gamepadBG.gameObject.activeSelf)
                {
                    guiScript.GetComponent<PauseMenu>().PauseGame();
                    gamepadBG.gameObject.SetActive(false);

                }

                else if (pauseControll.gameObject.activeSelf == true && !gamepadBG.gameObject.activeSelf)
                {
                    pauseControll.gameObject.SetActive(false);
                    guiScript.GetComponent<PauseMenu>().UnPauseGame();
                }

                else if (gamepadBG.gameObject.activeSelf && !pauseControll.gameObject.activeSelf)
                {
                    gamepadBG.gameObject.SetActive(false);
                    guiScript.GetComponent<PauseMenu>().UnPauseGame();
                }
            }

            if (Input.GetKeyUp(KeyCode.JoystickButton2) || Input.GetKeyUp(KeyCode.DownArrow))
            {
                // Pulses the USE virtual button down and up within the same frame.
                CrossPlatformInputManager.SetButtonDown("USE");
                CrossPlatformInputManager.SetButtonUp("USE");
            }

        }

        void SelecBtnInPause()
        {
            float input = Input.GetAxis("JoyStickL_GMF");

            // Latched like a key press: only the first frame the axis leaves zero takes a step,
            // and a negative value moves left. Wrap example: index 0 going left becomes 2, and
            // index 2 going right becomes 0.
            if (Input.GetAxis("JoyStickL_GMF") != 0)
            {
                if (!isTrriger)
                {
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
                Debug.Log("按下p键");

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

        /// <summary>
        /// Pairs each button with its frame at the same index, so btnObjs[index] and btns[index]
        /// always refer to one choice.
        /// </summary>
        void NowerSelect()
        {
            btns[0] = noBtn;
            btns[1] = gamepadBtn;
            btns[2] = yesBtn;

            btnObjs[0] = noFrame.gameObject;  //跳到第一个索引
            btnObjs[1] = gamepadFrame.gameObject;
            btnObjs[2] = yesFrame.gameObject;
        }

        /// <summary>
        /// Pauses through PauseMenu without showing the pause panel.
        /// </summary>
        void FirstPause()
        {
            guiScript.GetComponent<PauseMenu>().PauseGame();
        }
    }
}
