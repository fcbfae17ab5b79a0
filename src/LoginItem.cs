/*
 * Item on the login panel. OnClick triggers, in this order of priority, its GetCodeBtn, the
 * on-screen keyboard for its InputField when index is 55, or its Button.
 */
using UnityEngine;

using UnityEngine.UI;


public class LoginItem : BaseItem {
    public int index;
    public InputField m_input;

    public BaseItem[] dirItems;   // 上下左右
    public Button m_btn;
    public GetCodeBtn m_getcodeBtn;

    /// <summary>
    /// Uses the same up, down, left, right order as CursorItem. Other directions give null.
    /// </summary>
    public BaseItem GetDirItem(Dir dir) {
        switch (dir) {
            case Dir.up:
                return dirItems[0];
            case Dir.down:
                return dirItems[1];
            case Dir.left:
                return dirItems[2];
            case Dir.right:
                return dirItems[3];
        }
        return null;
    }

    public override bool OnClick() {
        if (m_getcodeBtn != null) {
            m_getcodeBtn.OnClick();
            return true;
        }

        if (index == 55) {
            KeyboardMgr.Instance.ShowPanel(m_input);
        }
        else{
            m_btn.onClick.Invoke();
        }

        return true;
    }

    /// <summary>
    /// Clears the field's text whenever this item is disabled.
    /// </summary>
    void OnDisable() {
        if (m_input != null) {
            m_input.text = string.Empty;
        }
    }
}
