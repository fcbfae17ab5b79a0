/*
 * While the tip is active, Escape dismisses it without the confirm callback and fires the hide
 * event. Space or Enter dismisses it and runs the callback.
 */
using UnityEngine;
using UnityEngine.UI;

public class TipPanel : MonoBehaviour {
    void Update() {
        if (UIStateCtr.NowActive != UIActive.TipPanel) {
            return;
        }

        if (KeyInputCode.GetKeyDown(KeyCode.Escape)) {
            TipMgr.Instance.HidePanel(false);
            TipMgr.Instance.HideEvent();
        }
        if (KeyInputCode.GetKeyDown(KeyCode.Space) || KeyInputCode.GetKeyDown(KeyCode.KeypadEnter) || KeyInputCode.GetKeyDown(KeyCode.Return)) {
            TipMgr.Instance.HidePanel(true);
        }

       
    }
}
