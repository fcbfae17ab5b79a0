/*
 * Login/logout button that spawns the login prefab once and keeps its label in step with
 * LoginMgr's login state.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginCtrl : MonoBehaviour
{
    public GameObject m_loginPrefab;
    public Text m_lable;
    static int hava;

    private void Awake()
    {
        // hava is static, so the prefab is instantiated only once per run, however many times this
        // Awake runs.
        if (hava == 0)
        {
            Instantiate(m_loginPrefab);
            hava = 1;
        }

        if (!LoginMgr.Instance.IsLogin)
        {
            m_lable.text = "账号登录";
        }
        else
        {
            m_lable.text = "退出账号";
        }
    }

    public void LoginBtnClick()
    {
       
        if (!LoginMgr.Instance.IsLogin)
        {
            LoginMgr.Instance.ShowPanel(false, () => {
                m_lable.text = "退出账号";
            });

        }
        else
        {
            LoginMgr.Instance.OutLogin();
            m_lable.text = "账号登录";
        }
    }
}
