/*
 * When the global showFPScounter setting is on, shows a frames-per-second readout updated every
 * frequency seconds. The coroutine counts frames during each wait and divides by the real time
 * that passed: 30 frames in 0.5 s shows 60 FPS.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;


public class _Test_FpsCounter : MonoBehaviour
{

    public int FramesPerSec;
    public Text uiText;

    public float frequency = 0.5f;

    void Awake()
    {
        if (_GAME_SETTINGS.showFPScounter) uiText.enabled = true;
        else uiText.enabled = false;
    }

    void Start()
    {
        StartCoroutine(FPS());
    }

    private IEnumerator FPS()
    {
        for (; ; )
        {
            // Capture frame-per-second
            int lastFrameCount = Time.frameCount;
            float lastTime = Time.realtimeSinceStartup;
            yield return new WaitForSeconds(frequency);
            float timeSpan = Time.realtimeSinceStartup - lastTime;
            int frameCount = Time.frameCount - lastFrameCount;

            // Display it
            FramesPerSec = Mathf.RoundToInt(frameCount / timeSpan);
            uiText.text = FramesPerSec.ToString() + " FPS";
        }
    }
}
