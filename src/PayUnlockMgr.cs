/*
 * Tracks whether the full game is unlocked, saving this as the presence of the PlayerPrefs key
 * "Pay" and notifying listeners when access is granted or removed. The instance is created on
 * first use and survives scene loads.
 */
using UnityEngine;
using System;

public class PayUnlockMgr : MonoBehaviour {
	private static PayUnlockMgr instance;
	/// 付费版本
    bool m_fullGame;
    public Action ePayCallBack;
    public Action eCancelFullCallBack;

	public static PayUnlockMgr Instance {
        get {
            if (instance == null) {
                // AddComponent runs Awake before Initialize, so the object is already kept across
                // scene loads when the saved flag is read.
                instance = new GameObject("PayUnlockMgr").AddComponent<PayUnlockMgr>();
                instance.Initialize();
            }
            return instance;
        }
    }
    public bool FullGame{
        get { return m_fullGame; }
    }

    void Awake () {
        DontDestroyOnLoad(gameObject);
	}

    void Initialize() {
        m_fullGame = PlayerPrefs.HasKey("Pay");
    }

    ///<summary>
    /// 获取全解锁权限
    /// </summary>
    public void GetFullGame()
    {
        PlayerPrefs.SetString("Pay", "Pay");
        m_fullGame = true;
        if (ePayCallBack != null)
        {
            ePayCallBack();
        }

    }
    /// <summary>
    /// 取消全解锁权限
    /// </summary>
    public void CancelFullGame()
    {
        m_fullGame = false;
        PlayerPrefs.DeleteKey("Pay");
        if (eCancelFullCallBack != null) {
            eCancelFullCallBack();
        }
    }
}
