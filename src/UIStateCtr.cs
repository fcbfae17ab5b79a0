/*
 * Static record of the active UI panel. Reading NowActive also sets IsLockKeyInput, which is true
 * unless the state is none.
 */
using UnityEngine;

public class UIStateCtr {
    public static bool isNextLevel;
    static UIActive nowActive = UIActive.none;
    public static bool IsLockKeyInput;
    public static UIActive NowActive {
        set {
            nowActive = value;
        }
        get {
            IsLockKeyInput = (nowActive == UIActive.none) ? false : true;
            return nowActive;
        }
    }
}
