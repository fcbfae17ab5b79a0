/*
 * Shows the on-screen keyboard for one InputField and makes keyPanel the active UI state,
 * restoring the previous state when the panel hides. InputKey and DeleteKey edit that field's
 * text.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeyboardMgr : MonoBehaviour {
    public static KeyboardMgr Instance;
    public GameObject m_breakground;
    UIActive m_lastState;
    InputField m_tempInput;

    public KeyboardMgr() {
        Instance = this;
    }

    public void ShowPanel(InputField input) {
        m_tempInput = input;
        StateChange();
    }
    public void HidePanel() {
        StateReset();
    }

    public void InputKey(string key) {
        m_tempInput.text += key;
    }
    public void DeleteKey()
    {
       // Removes only the last character, so "abc" becomes "ab". An empty field is left as it is.
       if(m_tempInput.text.Length>0)
            m_tempInput.text = m_tempInput.text.Remove (m_tempInput.text.Length - 1, 1);
    }

    // 状态改变
    void StateChange() {
        // Cancels any pending UnLock from an earlier hide, so it cannot fire after this Lock.
        CancelInvoke();
        Invoke("Lock", 0.2f);
        m_lastState = UIStateCtr.NowActive;
        UIStateCtr.NowActive = UIActive.keyPanel;
        m_breakground.SetActive(true);
    }

    // 状态重设
    void StateReset() {
        CancelInvoke();
        UIStateCtr.NowActive = m_lastState;
        m_breakground.SetActive(false);
        Invoke("UnLock", 0.2f);
    }

    void Lock() {
        UIStateCtr.IsLockKeyInput = true;
    }
    void UnLock() {
        UIStateCtr.IsLockKeyInput = false;
    }

}
