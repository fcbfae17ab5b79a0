/*
 * Runs a row of six covered sub-puzzles. Confirm lifts the first cover only while frame 0 is lit
 * and all six covers are up. After that, the stick steps a highlight frame within the range tied
 * to how many covers are lifted, counted from covers[0]. Each range keeps its own wrapping index,
 * except the last two, which share index5. Update reads input whether or not puzzle06 is shown;
 * only Start checks it. Only right-stick pushes move frames; a left push is latched but moves
 * nothing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class Level06_puzzle : MonoBehaviour
{

    public Transform puzzle06;
    //谜题1
    public Transform button0;
    public GameObject[] buttons1;
    //谜题2
    public GameObject[] buttons2;
    //谜题3
    public GameObject[] buttons3;
    //谜题4
    public GameObject[] buttons4;
    //谜题5
    public GameObject[] buttons5;
    //谜题6
    public GameObject[] buttons6;
    //框框
    public GameObject[] buttonFrames;
    //遮罩
    public GameObject[] covers;

    /// <summary>
    /// index1 to index4 start at 0, so the first step in ranges one to four hides frame 0 and shows
    /// frame 1. From then on, a step from 4 wraps back to 1.
    /// </summary>
    int index1;
    int index2;
    int index3;
    int index4;
    /// <summary>
    /// Starts at 17, so the first step in the five-cover range hides frame 17 and shows 18.
    /// </summary>
    int index5 = 17;
    int index6;

    private bool isTrigger;


    void Start()
    {

        if (puzzle06.gameObject.activeSelf == true)
        {
            //init button frame on the first puzzle 默认第一个谜题被点中
            buttonFrames[0].SetActive(true);
        }
    }

    void Update()
    {
        //按下确定键
        if (Input.GetKeyUp(KeyCode.JoystickButton0))
        {
            // Confirm acts only when frame 0 is lit and all six covers are still up. Once
            // covers[0] is lifted this test fails, so confirm does nothing more here.
            if (buttonFrames[0].activeSelf == true && covers[0].activeSelf == true && covers[1].activeSelf == true && covers[2].activeSelf == true && covers[3].activeSelf == true &&covers[4].activeSelf == true && covers[5].activeSelf == true)
            {
                covers[0].SetActive(false);

                buttonFrames[1].SetActive(true);
            }
        }
        //按下取消键
        else if (Input.GetKeyUp(KeyCode.JoystickButton1))

        {
        }

        // isTrigger latches a held stick to one step until it returns to the centre.
        float input = Input.GetAxis("JoyStickL_GMF");

        if (Input.GetAxis("JoyStickL_GMF") != 0)
        {

            // A step happens only on the first frame the axis leaves zero. The chain below picks
            // one range by testing all six covers, so a pattern that matches none, such as
            // covers[1] lifted while covers[0] is up, moves nothing.
            if (!isTrigger)
            {
                if (input > 0)
                {
                    if (covers[0].activeSelf == false && covers[1].activeSelf == true && covers[2].activeSelf == true && covers[3].activeSelf == true && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        // The index wraps before the new frame is shown, so frames 1 to 4 take
                        // turns; buttonFrames needs at least 26 entries.
                        buttonFrames[index1].SetActive(false);
                        //索引++
                        index1 += 1;
                        //target索引不能超出限制
                        if (index1 == 5)
                        {
                            index1 = 1;
                        }
                        //激活对应索引位置的框框
                        buttonFrames[index1].SetActive(true);
                    }

                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == true && covers[3].activeSelf == true && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        // Same stepping as range one but on index2, so a step from 4 wraps to 1.
                        buttonFrames[index2].SetActive(false);
                        index2 += 1;
                        if (index2 == 5)
                        {
                            index2 = 1;
                        }
                        buttonFrames[index2].SetActive(true);
                    }
                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == true && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        buttonFrames[index3].SetActive(false);
                        index3 += 1;
                        if (index3 == 5)
                        {
                            index3 = 1;
                        }
                        buttonFrames[index3].SetActive(true);
                    }
                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == false && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        buttonFrames[index4].SetActive(false);
                        index4 += 1;
                        if (index4 == 5)
                        {
                            index4 = 1;
                        }
                        buttonFrames[index4].SetActive(true);
                    }
                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == false && covers[4].activeSelf == false && covers[5].activeSelf == true)
                    {
                        // Five covers lifted: this range runs through index5, which starts at 17,
                        // and cycles frames 18 to 21.
                        buttonFrames[index5].SetActive(false);
                        index5 += 1;
                        if (index5 == 22)
                        {
                            index5 = 18;
                        }
                        buttonFrames[index5].SetActive(true);
                    }

                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == false && covers[4].activeSelf == false && covers[5].activeSelf == false)
                    {
                        // All covers lifted reuses index5, continuing from where the previous
                        // range left it, and cycles frames 22 to 25.
                        buttonFrames[index5].SetActive(false);
                        // Example: if index5 is 19 when the last cover lifts, steps show 20, 21
                        // and 22, then 23 to 25, and then wrap back to 22.
                        index5 += 1;
                        if (index5 == 26)
                        {
                            index5 = 22;
                        }
                        buttonFrames[index5].SetActive(true);
                    }
                }
            }
            // Set even when no range matched or the stick was pushed left, so one push never steps
            // twice.
            isTrigger = true;
        }
        else
        {
            isTrigger = false;
        }

    }
}
