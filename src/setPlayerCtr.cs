/*
 * On start, hides shouBing, shows yaoKongQi and stores 1 under the setPlayerCtr key.
 */
using UnityEngine;

public class setPlayerCtr : MonoBehaviour
{
    public GameObject shouBing;
    public GameObject yaoKongQi;

    void Start()
    {
        shouBing.SetActive(false);
        yaoKongQi.SetActive(true);

        //取消引导手柄教程
        PlayerPrefs.SetInt("setPlayerCtr",1);
    }
}
