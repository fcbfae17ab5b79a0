/*
 * Persistent login manager. It shows the login panel, sometimes after a tip prompt, and sends an
 * SMS code generated on the device. It checks the entered code locally, then asks the login server
 * whether the number has the full game unlocked. Login state is kept in PlayerPrefs under "login"
 * and "UserID", and unlock state goes through PayUnlockMgr.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System;

public class LoginMgr : MonoBehaviour {
    public static LoginMgr Instance = null;
    public Action eHidePanel;
    public GameObject m_breakground;
    public Action eLoginSucceed;
    Action m_loginSucceed;
    UIActive m_lastState;

    public InputField m_inputUser;  // 用户输入框
    public InputField m_inputCode;  // 验证码输入框
    public Text m_tip;              // 提示文本
    public string m_loginUrl = "http://203.0.113.10:8888/melleto-ssm/uutvzfsvp";  // 登录校验地址(不含参数)
    public string m_smsUrl = "http://www.jianzhou.sh.cn/JianzhouSMSWSServer/http/sendBatchMessage";  // 短信网关地址

    /// <summary>
    /// Static and shared by every Login1 call, so only one re-check request runs at a time.
    /// </summary>
    static bool isPosting = false;  // 正在提交中

    /// <summary>
    /// Null until GetCode runs, so Login rejects any input until a code has been requested.
    /// </summary>
    string m_code;		// 正确的验证码
    public LoginMgr()
    {
        Instance = this;
    }
    void Awake() {
        DontDestroyOnLoad(gameObject);
        m_inputUser.onValueChanged.AddListener((string a) => { m_tip.text = string.Empty; });
        m_inputCode.onValueChanged.AddListener((string a) => { m_tip.text = string.Empty; });



    }




    

    /// <summary>
    /// 显示登陆受
    /// </summary>
    public void ShowPanel(bool isShowTip = true, Action loginSucceed = null) {
        // Drops any UnLock still pending from a recent hide, then locks key input 0.2 s later.
        CancelInvoke();
        Invoke("Lock", 0.2f);
        m_loginSucceed = loginSucceed;
        if (!IsLogin){
            if (isShowTip)
            {
                // StateChange becomes the tip's confirm callback, so the login panel appears only
                // if the user confirms. Escape on the tip skips it.
                TipMgr.Instance.ShowPanel(StateChange);
            }
            else
            {
                StateChange();
            }
        }
        else
        {
            StateChange();
        }
    }

    /// <summary>
    /// 隐藏登陆面板
    /// </summary>
    public void HidePanel() {
        CancelInvoke();
        StateReset();
        Invoke("UnLock", 0.2f);
       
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

    void StateChange()
    {
        m_lastState = UIStateCtr.NowActive;
        m_breakground.SetActive(true);
        UIStateCtr.NowActive = UIActive.loginPanel;
    }
    void StateReset()
    {
        m_breakground.SetActive(false);
        UIStateCtr.NowActive = m_lastState;
        m_tip.text = string.Empty;
    }

    /// <summary>
    /// 是否已经登陆
    /// </summary>
    public bool IsLogin{
        get{
            // Reads the saved flag. Any value other than 1 counts as logged out, including a
            // missing key, which reads as 0.
            return PlayerPrefs.GetInt("login") == 1 ? true : false;

        }
    }

    #endregion

    #region 请求接口

    /// <summary>
    /// 登录提交
    /// </summary>
    public void Login()
    {
        // Needs an 11-character phone number and an entered code that matches the generated one.
        // For code 40917, input 40917 passes and input 4091 fails.
        if (m_inputUser.text.Length == 11 && m_inputCode.text.Length >= 4 && m_code == m_inputCode.text)
		{
			// The callbacks are null here, so Post reports its result through the tip and the
			// login callbacks.
			string url = m_loginUrl + "?cporderid=Toby" + m_inputUser.text + "&appid=28";
			StartCoroutine(Post(url, null, null));
		}
		else
		{
			m_tip.text = "手机号码或验证码输入有误!";
		}
    }

    /// <summary>
    /// 退出登录
    /// </summary>
    public void OutLogin()
    {
        PlayerPrefs.SetInt("login", 0);
        PayUnlockMgr.Instance.CancelFullGame();
    }


    IEnumerator Post(string _url, Action succeedCall, Action failedCall)
    {
        // Plain GET request. The answer is read from the body text, and only 1 and 0 are treated
        // as valid replies.
        WWW www = new WWW(_url);
        yield return www;
        print("www.text:"+www.text);

        if (string.IsNullOrEmpty(www.error))
        {
            // Reply 1: full access is granted, the callbacks run, the user is saved as logged in
            // and the panel closes. The yield break skips failedCall.
            if (www.text == "1")
            {
                PayUnlockMgr.Instance.GetFullGame();
                if (succeedCall != null)
                {
                    succeedCall();
                }
                if (m_loginSucceed != null) {
                    m_loginSucceed();
                }

                if (eLoginSucceed != null) {
                    eLoginSucceed();
                }

                PlayerPrefs.SetInt("login", 1);
                PlayerPrefs.SetString("UserID", m_inputUser.text);
                HidePanel();
                yield break;
            }
            else if (www.text == "0")
            {
                // Reply 0: the user is logged in without full access, and the Android activity's
                // Pay method is called with the prefixed user ID. No yield break follows, so
                // failedCall still runs.
                if (m_loginSucceed != null) {
                    m_loginSucceed();
                }

                if (eLoginSucceed != null) {
                    eLoginSucceed();
                }
                PlayerPrefs.SetInt("login", 1);
                PlayerPrefs.SetString("UserID", m_inputUser.text);
                HidePanel();
                // Set after HidePanel, whose reset clears the tip.
                m_tip.text = "该账号未解锁服务!";

                AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                jo.Call("Pay", "Toby" + PlayerPrefs.GetString("UserID"));
            }
            else
            {
                m_tip.text = "网络故障,登录失败!";
            }
        }
        else
        {
            m_tip.text = "网络故障,登录失败!";
        }

        if (failedCall != null)
        {
            failedCall();
        }
    }

    /// <summary>
    /// Re-checks the UserID saved in PlayerPrefs without opening the panel. A call made while a
    /// request is in flight is ignored, and neither callback fires.
    /// </summary>
    public void Login1(Action succeedCall, Action failedCall)
    {
        if (isPosting)return;
		string url = m_loginUrl + "?cporderid=Toby" + PlayerPrefs.GetString("UserID") + "&appid=28";

        isPosting = true;
		StartCoroutine(Post1(url, succeedCall, failedCall));
    }

    /// <summary>
    /// Static, so it uses only its arguments and static state. isPosting is cleared on both exits.
    /// </summary>
    static IEnumerator Post1(string _url, Action succeedCall, Action failedCall)
    {
        WWW www = new WWW(_url);
        yield return www;

        if (string.IsNullOrEmpty(www.error))
        {
            if (www.text == "1")
            {
                PayUnlockMgr.Instance.GetFullGame();
                if (succeedCall != null)
                {
                    succeedCall();
                }

                isPosting = false;
                yield break;
            }
            print(www.text);


        }

        isPosting = false;
        if (failedCall != null)
        {
            failedCall();
        }
    }

    #endregion

    #region 获取验证码

    /// <summary>
    /// 获取验证码
    /// </summary>
    public bool GetCode()
    {
        // A number of the wrong length sets the tip and returns false, which keeps GetCodeBtn from
        // starting its countdown.
        if (m_inputUser.text.Length != 11)
        {
            m_tip.text = "手机号输入有误!";
            return false;
        }
        string code = string.Empty;
        System.Security.Cryptography.RNGCryptoServiceProvider rng = new System.Security.Cryptography.RNGCryptoServiceProvider();
        byte[] bytes = new byte[4];
        // Builds five digits, each a 4-byte random value modulo 10. Bytes that read as 1234567 add
        // the digit 7, giving codes such as "40917".
        for (int i = 0; i < 5; i++)
        {
            rng.GetBytes(bytes);
            code += BitConverter.ToUInt32(bytes, 0) % 10;
        }
        // The code is stored before sending. An SMS failure only changes the tip, and GetCode
        // still returns true.
        m_code = code;
        print("验证码已生成");

        Verification_new_cc(m_inputUser.text, m_code, null, (string phone) => { m_tip.text = "网络故障,验证码发送失败!"; });

        return true;
    }






    /// <summary>
    /// 三网同发
    /// </summary>
    public void Verification_new_cc(string phoneNumber, string code, Action<string> onSucceed = null, Action<string> onError = null)
    {
        Hashtable list = new Hashtable();
        list.Add("account", "YOUR_SMS_ACCOUNT");
        list.Add("password", "YOUR_SMS_PASSWORD");
        list.Add("destmobile", phoneNumber);
        list.Add("msgText", "【dalviza】托比-神秘矿山-账号登录验证码：" + code);
        list.Add("sendDateTime", string.Empty);

        Net.Instance.HttpRequest(m_smsUrl, list,
            () => { if (onSucceed != null) onSucceed(phoneNumber); },
            () => { if (onError != null) onError(phoneNumber); });
    }

    #endregion
}
