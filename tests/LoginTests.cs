/*
 * Drives the phone-and-SMS login flow end to end through the menu scene. Each test builds the
 * scene with Menu, which points LoginMgr at the test server's login and SMS URLs, and then walks
 * the login panel with arrow keys through Choose. Code requests a code and reads it back from the
 * SMS the server recorded, and LogIn submits it. The asserts then check PlayerPrefs, the label
 * text, the server's recorded login checks and the Android calls. Menu fills mgr, ctrl and tip, so
 * it must run before Code, LogIn or any use of those fields.
 */
using System;
using Stubs;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LoginTests : EngineTest, IDisposable
{
	/// <summary>
	/// The valid phone number; the wrong-number test types the same number with its last digit
	/// dropped.
	/// </summary>
	const string Phone = "13800138000";
	/// <summary>
	/// xUnit makes a new instance for each test, so every test gets its own server, started in the
	/// constructor and released in Dispose.
	/// </summary>
	readonly LoginServer srv = new LoginServer();
	LoginCtrl ctrl;
	LoginMgr mgr;
	TipMgr tip;

	public LoginTests() { srv.Start(0); }
	public void Dispose() { srv.Dispose(); }

	// The menu scene: input keys, the tip panel and LoginCtrl with the login prefab, whose panel holds
	// the phone and code items, the get-code item and the login item, with both servers on loopback.
	void Menu()
	{
		// The callback builds the login prefab that LoginCtrl instantiates, so LoginMgr.Instance
		// exists only after the scene has stepped.
		GameObject prefab = EngineHost.Prefab("LoginMgr", go =>
		{
			LoginMgr m = go.AddComponent<LoginMgr>();
			m.m_loginUrl = srv.LoginUrl;
			m.m_smsUrl = srv.SmsUrl;
			// The panel background starts inactive, so the login panel stays hidden until it is
			// shown.
			GameObject bg = m.m_breakground = Scene.Make("bg", 0, 0, go.transform);
			bg.SetActive(false);
			// An array the inspector leaves unassigned is empty, not null.
			bg.AddComponent<LoginPanelCtrl>().items = new BaseItem[0];
			m.m_tip = Scene.Add<Text>("tip", 0, 0, bg.transform);
			// Four items in one column: 0 phone, 1 code, 2 get code, 3 login.
			LoginItem[] it = new LoginItem[4];
			for (int i = 0; i < 4; i++)
			{
				it[i] = Scene.Add<LoginItem>("item" + i, 0, 0, bg.transform);
				it[i].chooseImgObj = Scene.Make("on", 0, 0, it[i].transform);
			}
			// The first two entries are the previous and next items, clamped at the ends, so item
			// 0 gets {0, 1} and item 3 gets {2, 3}. A move past either end stays put, which Choose
			// relies on.
			for (int i = 0; i < 4; i++) it[i].dirItems = new BaseItem[] { it[Math.Max(i - 1, 0)], it[Math.Min(i + 1, 3)], null, null };
			// The chained assignment gives the manager and the item the same InputField, so text
			// set through mgr is what the item submits.
			m.m_inputUser = it[0].m_input = it[0].gameObject.AddComponent<InputField>();
			m.m_inputCode = it[1].m_input = it[1].gameObject.AddComponent<InputField>();
			GetCodeBtn g = it[2].m_getcodeBtn = it[2].gameObject.AddComponent<GetCodeBtn>();
			g.m_text = Scene.Add<Text>("label", 0, 0, it[2].transform);
			it[3].m_btn = it[3].gameObject.AddComponent<Button>();
			it[3].m_btn.onClick.AddListener(m.Login);
		});
		EngineHost.AddScene("Menu", () =>
		{
			Scene.Add<KeyInputCode>("keys");
			tip = Scene.Add<TipMgr>("tip");
			tip.m_breakground = Scene.Make("tipBG", 0, 0, tip.transform);
			tip.m_breakground.SetActive(false);
			tip.m_breakground.AddComponent<TipPanel>();
			ctrl = Scene.Add<LoginCtrl>("login");
			ctrl.m_loginPrefab = prefab;
			ctrl.m_lable = Scene.Add<Text>("label");
		});
		Application.LoadLevel("Menu");
		// Runs one frame so the scene's components set up before the LoginMgr instance is read.
		EngineHost.Step();
		mgr = LoginMgr.Instance;
	}

	// Goes to the panel's item (0 phone, 1 code, 2 get code, 3 login) with the arrows and confirms it.
	static void Choose(int item)
	{
		// Because the column clamps, three Up taps reach item 0 from any of the four items.
		// Choose(2) therefore taps Up three times, then Down twice, then Return on the get-code
		// item.
		for (int i = 0; i < 3; i++) Scene.Tap(KeyCode.UpArrow);
		for (int i = 0; i < item; i++) Scene.Tap(KeyCode.DownArrow);
		Scene.Tap(KeyCode.Return);
	}

	string Code(string phone)
	{
		mgr.m_inputUser.text = phone;
		Choose(2);
		// Waits with a limit of 5 for the server to record an SMS to this phone; the assert fails
		// if none arrives.
		Assert.True(EngineHost.RunUntil(() => srv.LastSms(phone) != null, 5));
		string sms = srv.LastSms(phone);
		Assert.Matches("验证码：[0-9]{5}$", sms);
		// The code is the last five digits of the message, as the pattern above requires.
		return sms.Substring(sms.Length - 5);
	}

	void LogIn(string code)
	{
		mgr.m_inputCode.text = code;
		Choose(3);
	}

	/// <summary>
	/// Login is recorded as the PlayerPrefs int "login" equal to 1.
	/// </summary>
	static bool LoggedIn() { return EngineHost.RunUntil(() => PlayerPrefs.GetInt("login") == 1, 5); }


	[Fact]
	public void PaidPhoneLogsInWithItsSmsCodeAndTheMenuLogsItOut()
	{
		srv.MarkPaid(Phone);
		Menu();
		Assert.Equal("账号登录", ctrl.m_lable.text);
		ctrl.LoginBtnClick();
		EngineHost.Step();
		Assert.Equal(UIActive.loginPanel, UIStateCtr.NowActive);
		string c = Code(Phone);
		// Right after a code is requested, the get-code button's label shows the waiting text.
		Assert.StartsWith("等待中", mgr.m_breakground.transform.Find("item2/label").GetComponent<Text>().text);
		LogIn(c);
		Scene.Tap(KeyCode.Escape);
		Assert.False(mgr.m_breakground.activeSelf);
		Assert.True(LoggedIn());
		Assert.True(PlayerPrefs.HasKey("Pay") && PayUnlockMgr.Instance.FullGame);
		Assert.Equal("退出账号", ctrl.m_lable.text);
		// The server receives the phone prefixed with "Toby" as the account, and a paid account
		// triggers no Android payment call.
		Assert.Equal(new[] { "Toby" + Phone }, srv.LoginChecks);
		Assert.Empty(EngineHost.AndroidCalls);

		Application.LoadLevel("Menu");
		EngineHost.Step();
		// Reloading the menu keeps the same LoginMgr instance, and the label still shows the
		// logged-in state.
		Assert.Same(mgr, LoginMgr.Instance);
		Assert.Equal("退出账号", ctrl.m_lable.text);
		// With a login saved, the same button logs out and clears both the login flag and the Pay
		// unlock.
		ctrl.LoginBtnClick();
		Assert.Equal(0, PlayerPrefs.GetInt("login"));
		Assert.False(PayUnlockMgr.Instance.FullGame || PlayerPrefs.HasKey("Pay"));
		Assert.Equal("账号登录", ctrl.m_lable.text);
		NoErrors();
	}

	[Fact]
	public void UnpaidPhoneLogsInIsToldItIsNotUnlockedAndAndroidIsAskedToPay()
	{
		Menu();
		// Showing the panel first shows the tip panel; Return dismisses it and reveals the login
		// panel.
		mgr.ShowPanel();
		EngineHost.Step();
		Assert.True(tip.m_breakground.activeSelf);
		Scene.Tap(KeyCode.Return);
		Assert.False(tip.m_breakground.activeSelf);
		Assert.True(mgr.m_breakground.activeSelf);
		LogIn(Code(Phone));
		Assert.True(LoggedIn());
		Assert.Equal("该账号未解锁服务!", mgr.m_tip.text);
		Assert.False(PayUnlockMgr.Instance.FullGame || PlayerPrefs.HasKey("Pay"));
		// For an unpaid account, the code asks the current Android activity to pay for the same
		// "Toby"-prefixed account.
		Assert.Equal(new[] { "com.unity3d.player.UnityPlayer.currentActivity.Pay(Toby" + Phone + ")" }, EngineHost.AndroidCalls);
		Assert.False(mgr.m_breakground.activeSelf);
		NoErrors();
	}

	[Fact]
	public void WrongPhoneOrCodeShowsItsTipAndAsksNoServer()
	{
		Menu();
		ctrl.LoginBtnClick();
		EngineHost.Step();
		// Ten digits is rejected before any request; the asserts find no "net" object afterwards.
		mgr.m_inputUser.text = "1380013800";
		Choose(2);
		Assert.Equal("手机号输入有误!", mgr.m_tip.text);
		Assert.Null(GameObject.Find("net"));
		string c = Code(Phone);
		// Changes only the first digit, so the code is always wrong: "12345" becomes "22345" and
		// any other first digit becomes '1'.
		LogIn((c[0] == '1' ? "2" : "1") + c.Substring(1));
		Assert.Equal("手机号码或验证码输入有误!", mgr.m_tip.text);
		LogIn(c);
		Assert.True(LoggedIn());
		// Only one SMS and one login check were recorded, so the rejected code never reached the
		// server's login check.
		Assert.Single(srv.Sms);
		Assert.Equal(new[] { "Toby" + Phone }, srv.LoginChecks);
		NoErrors();
	}
}
