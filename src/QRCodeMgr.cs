/*
 * Shows and hides the QR-code panel, saving UIStateCtr.NowActive before showing and restoring it
 * on hide. Key input is locked 0.2 s after showing.
 */
using UnityEngine;
using System;

public class QRCodeMgr : MonoBehaviour {
    public static QRCodeMgr Instance;
    public GameObject m_breakground;
    public Action eHidePanel;
    UIActive m_lastState;

    public QRCodeMgr() {
        Instance = this;
    }
    public void ShowPanel() {
        // Clears a pending UnLock, so a quick re-show is not unlocked by the previous hide.
        CancelInvoke();
        Invoke("Lock", 0.2f);
        StateChange();
    }

    public void HidePanel() {
        // Hide listeners run before the state is restored, so they still see QRCodePanel as
        // active.
        HideEvent();
        CancelInvoke();
        Invoke("UnLock", 0.2f);
        StateReset();
    }
    public void HideEvent() {
        if (eHidePanel != null) {
            eHidePanel();
        }
    }

    #region 解决第一次输入问题
    void Lock() {
        UIStateCtr.IsLockKeyInput = true;
    }
    void UnLock() {
        UIStateCtr.IsLockKeyInput = false;
    }

    #endregion
    #region 管理面板

    void StateChange() {
        m_lastState = UIStateCtr.NowActive;
        UIStateCtr.NowActive = UIActive.QRCodePanel;
        m_breakground.SetActive(true);
    }
    void StateReset() {
        UIStateCtr.NowActive = m_lastState;
        m_breakground.SetActive(false);
    }

    #endregion

}
