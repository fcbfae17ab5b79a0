/*
 * Handles login-panel navigation while UIActive.loginPanel is active, in the same way as
 * KeyboardCtrl but with LoginItem neighbours. Escape fires LoginMgr's hide event and then hides
 * the panel.
 */
using UnityEngine;

public class LoginPanelCtrl : MonoBehaviour {
    public BaseItem[] items;   // 所有
    BaseItem m_lastPitchOnItem; // 上一个选定的

    void OnEnable() {
        // If the array is empty or unassigned, it is filled from the child BaseItems, inactive
        // ones included, so the panel works without wiring each item by hand.
        if (items == null || items.Length == 0) {
            items = transform.GetComponentsInChildren<BaseItem>(true);
        }
        SelectedItem(items[0]);

    }

    void Update() {
        if (UIStateCtr.NowActive != UIActive.loginPanel) {
            return;
        }
        if (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.KeypadEnter) || Input.GetKeyDown(KeyCode.Return)) {
            // Confirm keys use Input directly, and the highlighted item decides the action. For
            // example, a LoginItem with a GetCodeBtn requests a code.
            m_lastPitchOnItem.OnClick();
        }

        Dir dir = Dir.none;
        if (Input.GetKeyDown(KeyCode.UpArrow)) {
            dir = Dir.up;
        }
        else if (Input.GetKeyDown(KeyCode.DownArrow)) {
            dir = Dir.down;
        }
        else if (Input.GetKeyDown(KeyCode.LeftArrow)) {
            dir = Dir.left;
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow)) {
            dir = Dir.right;
        }
        if (dir != Dir.none) {
            BaseItem item = (m_lastPitchOnItem as LoginItem).GetDirItem(dir);
            SelectedItem(item);
        }

        if (KeyInputCode.GetKeyDown(KeyCode.Escape)) {
            // The event fires first, while NowActive is still loginPanel.
            LoginMgr.Instance.HideEvent();
            LoginMgr.Instance.HidePanel();
        }
    }

    /// <summary>
    /// 选中
    /// </summary>
    private void SelectedItem(BaseItem baseItem) {
        if (baseItem == null) {
            return;
        }
        if (m_lastPitchOnItem) {
            m_lastPitchOnItem.SetChoose(false);
        }
        m_lastPitchOnItem = baseItem;
        m_lastPitchOnItem.SetChoose(true);
    }
}
