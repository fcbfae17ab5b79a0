/*
 * Shows a tip panel and remembers the previous UI state along with an optional confirm callback.
 * On hide it restores the state first, then may run that callback.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TipMgr : MonoBehaviour {
    public static TipMgr Instance;
    public Action eHidePanel;
    public GameObject m_breakground;
    UIActive m_lastState;
    Action m_eHide;


    public TipMgr() {
        Instance = this;
    }


    public void ShowPanel(Action hide = null) {
        CancelInvoke();
        Invoke("Lock", 0.2f);
        // Replaced on every show. With a null hide, confirming has nothing to run.
        m_eHide = hide;
        m_lastState = UIStateCtr.NowActive;
        m_breakground.SetActive(true);
        UIStateCtr.NowActive = UIActive.TipPanel;
    }


    public void HidePanel(bool isExeCall) {
        CancelInvoke();
        Invoke("UnLock", 0.2f);
        m_breakground.SetActive(false);
        // The state is restored first, so a callback such as LoginMgr.StateChange saves the state
        // from before the tip as its own previous state.
        UIStateCtr.NowActive = m_lastState;

        if (isExeCall && m_eHide != null) {
            m_eHide();
        }
    }

    public void HideEvent() {
        if (eHidePanel != null) {
            eHidePanel();
        }
    }

    void Lock() {
        UIStateCtr.IsLockKeyInput = true;
    }

    void UnLock() {
        UIStateCtr.IsLockKeyInput = false;

    }


}
