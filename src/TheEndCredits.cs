/*
 * Scrolls end credits and reports one of two achievements, chosen by goodEnd. Awake finds the
 * GamecenterController by scene object name. Start schedules Move after moveDelay, destruction
 * after destroyDelay and, if enabled, a jump to the menu. Once Move sets isMoving, Update moves
 * the object upward every frame.
 */
using UnityEngine;

public class TheEndCredits : MonoBehaviour {

    private GamecenterController gamecenterController;

    public bool goBackToMenuAfterDelay;
	public float moveDelay = 5f,
        moveSpeed = 1f,
        destroyDelay = 30f;
    /// <summary>
    /// Used only when goBackToMenuAfterDelay is true, and a value of 0 turns the menu jump off even
    /// then.
    /// </summary>
    public float delay = 30f;

    public bool goodEnd;

    public bool aboutScreen = false;

    private bool isMoving = false;
	
    void Awake()
    {
        if(GameObject.Find("GamecenterController") != null)
        gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();

        if (gamecenterController == null)
            Debug.LogError("No GamecenterController found!");

    }

	// Update is called once per frame
	void Update () {
        if (isMoving)
        transform.Translate(transform.up * Time.deltaTime * moveSpeed);
	}

    void Start() {
        Invoke("Move", moveDelay);
        // Pending Invoke calls are dropped when the object is destroyed, so GoToMenu runs only if
        // delay is shorter than destroyDelay.
        Destroy(gameObject, destroyDelay);

        if (goBackToMenuAfterDelay && delay != 0)
            Invoke("GoToMenu", delay);

        //upload achievements
        if (gamecenterController != null && !aboutScreen)
        {
            // About screens report nothing. Otherwise the ID depends on the ending and the
            // platform, and platforms other than Apple ones and Android report nothing.
            if (!goodEnd)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
                {
                    gamecenterController.ReportAchievement("grp.toby.0003");
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    gamecenterController.ReportAchievement("ANDROID_ACHIEVEMENT_ID_PLACEHOLDER_1");
                }
            }
            else
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
                {
                    gamecenterController.ReportAchievement("grp.toby.0002");
                }
                else if (Application.platform == RuntimePlatform.Android)
                {
                    gamecenterController.ReportAchievement("ANDROID_ACHIEVEMENT_ID_PLACEHOLDER_2");
                }
            }
        }
    }

    private void GoToMenu()
    {
        Application.LoadLevel("LS_00-00");
    }

    void Move()
    {
        isMoving = true;
    }
}
