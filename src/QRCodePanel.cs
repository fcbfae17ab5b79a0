/*
 * While the QR-code panel is active, Escape closes it through QRCodeMgr.
 */
using UnityEngine;

public class QRCodePanel : MonoBehaviour {
    void Update() {
        if (UIStateCtr.NowActive != UIActive.QRCodePanel) {
            return;
        }

        if (KeyInputCode.GetKeyDown(KeyCode.Escape)) {
            QRCodeMgr.Instance.HidePanel();
        }
    }
}
