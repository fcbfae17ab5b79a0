using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


/// <summary>
/// Six chained sub-puzzles; covers[k] hides sub-puzzle k and each is uncovered in order, so which
/// covers are still active picks the sub-puzzle the stick moves in.
/// </summary>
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

    int index1;
    int index2;
    int index3;
    int index4;
    int index5;
    int index6;

    private bool isTrigger;


    void Start()
    {

        // The starting frame only shows when the puzzle is already active at Start.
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
            // A only acts while every cover is still on; it lifts the first cover and shows frame
            // 1.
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

            if (!isTrigger)
            {
                if (input > 0)
                {
                    // Only the first cover lifted: frames cycle through index1.
                    if (covers[0].activeSelf == false && covers[1].activeSelf == true && covers[2].activeSelf == true && covers[3].activeSelf == true && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        // The new frame is shown before the wrap, so the index reaches 4 and
                        // buttonFrames needs at least 25 entries.
                        buttonFrames[index1].SetActive(false);
                        //索引++
                        index1 += 1;
                        //激活对应索引位置的框框
                        buttonFrames[index1].SetActive(true);
                        //target索引不能超出限制
                        if (index1 == 4)
                        {
                            // After the wrap the index is 0 while frame 4 stays lit.
                            index1 = 0;
                        }
                    }

                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == true && covers[3].activeSelf == true && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        buttonFrames[index2].SetActive(false);
                        index2 += 1;
                        buttonFrames[index2].SetActive(true);
                        if (index2 == 4)
                        {
                            index2 = 0;
                        }
                    }
                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == true && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        buttonFrames[index3].SetActive(false);
                        index3 += 1;
                        buttonFrames[index3].SetActive(true);
                        if (index3 == 4)
                        {
                            index3 = 0;
                        }
                    }
                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == false && covers[4].activeSelf == true && covers[5].activeSelf == true)
                    {
                        buttonFrames[index4].SetActive(false);
                        index4 += 1;
                        buttonFrames[index4].SetActive(true);
                        if (index4 == 4)
                        {
                            index4 = 0;
                        }
                    }
                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == false && covers[4].activeSelf == false && covers[5].activeSelf == true)
                    {
                        // Five covers lifted: this range runs through index5, which starts at 0,
                        // and only wraps 21 back to 17.
                        buttonFrames[index5].SetActive(false);
                        index5 += 1;
                        buttonFrames[index5].SetActive(true);
                        if (index5 == 21)
                        {
                            index5 = 17;
                        }
                    }

                    else if (covers[0].activeSelf == false && covers[1].activeSelf == false && covers[2].activeSelf == false && covers[3].activeSelf == false && covers[4].activeSelf == false && covers[5].activeSelf == false)
                    {
                        // All covers lifted reuses index5 with a 21 to 25 wrap, continuing from
                        // where the previous range left it.
                        buttonFrames[index5].SetActive(false);
                        index5 += 1;
                        buttonFrames[index5].SetActive(true);
                        if (index5 == 25)
                        {
                            index5 = 21;
                        }
                    }
                }
            }
            isTrigger = true;
        }
        else
        {
            isTrigger = false;
        }

    }
}
