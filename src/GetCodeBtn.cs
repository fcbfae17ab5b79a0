/*
 * Asks LoginMgr for a verification code and, if the request is accepted, shows a countdown on the
 * label until the 60-second wait ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetCodeBtn : MonoBehaviour
{
    public Button m_btn;
    public Text m_text;
    bool m_isAwaiting;
    float endTime;
    float awaitTime = 60f;

    public void OnClick()
    {
        if (!m_isAwaiting)
        {
            if (LoginMgr.Instance.GetCode())
            {
                m_isAwaiting = true;
                endTime = Time.time + awaitTime;
            }
        }
    }

    void Update()
    {
        if (m_isAwaiting)
        {
            // While any time remains, the cast truncates the seconds, so 59.7 seconds left shows
            // as 59.
            if (endTime >= Time.time)
            {
                m_text.text = "等待中" + (int)(endTime - Time.time) + "S";
            }
            else
            {
                m_isAwaiting = false;
                m_text.text = "获取验证码";
            }
        }
    }
}
