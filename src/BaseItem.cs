/*
 * Base for selectable UI entries: SetChoose toggles chooseImgObj, and OnClick by default just
 * returns true.
 */
using UnityEngine;

public class BaseItem : MonoBehaviour {
    public GameObject chooseImgObj;

    public virtual void SetChoose(bool _isChoose) {
        chooseImgObj.SetActive(_isChoose);
    }
    public virtual bool OnClick() {
        return true;
    }
}
