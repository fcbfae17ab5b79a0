/*
 * Handles a level-select button. OnLeftClick plays the button's clip if it has one, triggers the
 * "Push" animation, and after delay seconds loads a scene chosen by the GameObject's own name.
 * Names "01" to "21" map to scenes "LS_NN-MM", where MM is the button number and NN the number
 * before it. "Menu" and "Test" map to fixed scenes.
 */
using UnityEngine;

public class __DevScene_buttonClick : MonoBehaviour {

    private string nameOfClickedButton,
        newLevelToLoad;
    
    /// <summary>
    /// Gives the push animation and click sound time to play before the scene changes.
    /// </summary>
    public float delay = 0.5f;
    private Animator anim;

	void Start () {
        anim = gameObject.GetComponent<Animator>();
	}

    private void PlayPushAnimation()
    {
        anim.SetTrigger("Push");
    }

    private void LoadNewScene()
    {
        // The name is read when the scene loads, so renaming the object in the scene points the
        // button at another level.
        nameOfClickedButton = gameObject.name;
        print(nameOfClickedButton);
        switch (nameOfClickedButton)
        {
            // For example, a button named "05" loads "LS_04-05".
            case "01":
                newLevelToLoad = "LS_00-01";
                break;
            case "02":
                newLevelToLoad = "LS_01-02";
                break;
            case "03":
                newLevelToLoad = "LS_02-03";
                break;
            case "04":
                newLevelToLoad = "LS_03-04";
                break;
            case "05":
                newLevelToLoad = "LS_04-05";
                break;
            case "06":
                newLevelToLoad = "LS_05-06";
                break;
            case "07":
                newLevelToLoad = "LS_06-07";
                break;
            case "08":
                newLevelToLoad = "LS_07-08";
                break;
            case "09":
                newLevelToLoad = "LS_08-09";
                break;
            case "10":
                newLevelToLoad = "LS_09-10";
                break;
            case "11":
                newLevelToLoad = "LS_10-11";
                break;
            case "12":
                newLevelToLoad = "LS_11-12";
                break;
            case "13":
                newLevelToLoad = "LS_12-13";
                break;
            case "14":
                newLevelToLoad = "LS_13-14";
                break;
            case "15":
                newLevelToLoad = "LS_14-15";
                break;
            case "16":
                newLevelToLoad = "LS_15-16";
                break;
            case "17":
                newLevelToLoad = "LS_16-17";
                break;
            case "18":
                newLevelToLoad = "LS_17-18";
                break;
            case "19":
                newLevelToLoad = "LS_18-19";
                break;
            case "20":
                newLevelToLoad = "LS_19-20";
                break;
            case "21":
                newLevelToLoad = "LS_20-21";
                break;
            case "Menu":
                newLevelToLoad = "LS_00-00";
                break;
            case "Test":
                newLevelToLoad = "_TESTScene";
                break;
            // Any other name leaves newLevelToLoad unchanged, null on the first call, and that
            // value is still passed to LoadLevel.
            default:
                break;
        }
        print("New level to load = " + newLevelToLoad);
        Application.LoadLevel(newLevelToLoad);
    }

    void OnLeftClick()
    {
        if (GetComponent<AudioSource>() != null && GetComponent<AudioSource>().clip != null)
            GetComponent<AudioSource>().Play();

        PlayPushAnimation();
        Invoke("LoadNewScene", delay);
    }
}
