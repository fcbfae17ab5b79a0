/*
 * Item on the keyboard panel: OnClick invokes its Button, and GetDirItem gives the neighbour that
 * KeyboardCtrl moves to when an arrow key is pressed.
 */
using UnityEngine;
using UnityEngine.UI;

public class CursorItem : BaseItem {
    public Button button;
    public BaseItem[] dirItems;   // 上下左右

    public override bool OnClick() {
        button.onClick.Invoke();
        return true;
    }

    /// <summary>
    /// dirItems is indexed up, down, left, right. Any other direction returns null, so the
    /// selection stays where it is.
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
}
