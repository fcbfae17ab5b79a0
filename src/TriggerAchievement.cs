/*
 * Reports an achievement when the object named "toby" enters this trigger. It uses the iOS ID on
 * Apple platforms and the Android ID on Android, then destroys itself so it fires only once. Awake
 * finds the GamecenterController by scene object name.
 */
using UnityEngine;

public class TriggerAchievement : MonoBehaviour {

    GamecenterController gamecenterController;

    public string achievementIDIos, achievementIDAndroid;

    void Awake()
    {
        // Needs a scene object named "GamecenterController" that has a GamecenterController
        // component, or logs an error.
        if (GameObject.Find("GamecenterController") != null)
        gamecenterController = GameObject.Find("GamecenterController").GetComponent<GamecenterController>();
        if (gamecenterController == null)
            Debug.LogError("No GamecenterController found!");
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.name == "toby")
        {
            // On any other platform, including the editor, nothing is reported or printed, but the
            // object is still destroyed.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
            {
                gamecenterController.ReportAchievement(achievementIDIos);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                gamecenterController.ReportAchievement(achievementIDAndroid);

            }

            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer || Application.platform == RuntimePlatform.tvOS)
            {
                print("Reported achievement: " + achievementIDIos);
            }
            else if (Application.platform == RuntimePlatform.Android)
            {
                print("Reported achievement: " + achievementIDAndroid);

            }

            Destroy(gameObject);
        }
    }



}
