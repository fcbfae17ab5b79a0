/*
 * Tests the menu scenes through key taps, axes and clicks. Levels and Home build the level-select
 * and home menus, Pause builds the pause menu, and Keyboard builds the on-screen keyboard. The
 * asserts read ring positions, lit frames, selected buttons, panel activity, time scale and the
 * loaded scene name. Unlocked progress comes from the PlayerPrefs key in Unlocked, which each test
 * sets before building. Modal panels go through UIStateCtr: the active panel takes the keys until
 * it closes, and IsLockKeyInput stays set for a short time after a panel closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class MenuTests : EngineTest
{
	/// <summary>
	/// PlayerPrefs key for how many levels are unlocked. Tests set it to 3, a new player has none,
	/// and unlock-all sets it to 21.
	/// </summary>
	const string Unlocked = "aa21d725xw7a";

	/// <summary>
	/// Makes an inactive object, for panels and highlight frames that must start hidden.
	/// </summary>
	static GameObject Off(string name, Transform parent = null)
	{
		GameObject go = Scene.Make(name, 0, 0, parent);
		go.SetActive(false);
		return go;
	}


	// The level select scene: scenes Level00 and L1..Ln (build indices 0..n), n clickable level buttons at
	// x = 1, 3, 5... with their map rings, the unlock-all buttons, the level picker, and LevelSelect (or
	// LevelMenu_buttonController) named "menu".
	static Transform[] Levels(int n, bool rewired = false)
	{
		// Registers n + 1 scenes, so build index 0 is Level00 and button k loads scene "Lk".
		for (int i = 0; i <= n; i++) EngineHost.AddScene(i == 0 ? "Level00" : "L" + i, null);
		Transform[] b = new Transform[n];
		EngineHost.Build(() =>
		{
			Scene.MainCamera();
			Scene.Add<touchController>("touch");
			Scene.Add<KeyInputCode>("keys");
			for (int i = 0; i < n; i++)
			{
				// Button k (1-based) sits at x = 2k - 1, so buttons are two units apart and a
				// screen click can hit one.
				GameObject go = Scene.Make("b" + (i + 1), 2 * i + 1, 0);
				go.AddComponent<BoxCollider2D>();
				go.AddComponent<SpriteRenderer>();
				go.AddComponent<Animator>();
				go.AddComponent<AudioSource>();
				go.AddComponent<LevelMenu_Button>().buttonNumber = i + 1;
				// The map ring child, whose renderers show or hide depending on the button's lock
				// state.
				GameObject nit = Scene.Make("nit", 0, 0, go.transform);
				nit.AddComponent<SpriteRenderer>();
				nit.AddComponent<Map_nitShower>();
				Scene.Make("Map_sheet_31", 0, 0, nit.transform).AddComponent<SpriteRenderer>();
				b[i] = go.transform;
			}
			LevelMenu_UnlockAllButton u = Scene.Add<LevelMenu_UnlockAllButton>("unlock");
			u.unlockAllLevelsButton = Scene.Make("unlockAll");
			u.resetAllLevelsButton = Scene.Make("resetAll");
			// LevelPicker sits on the parent "picker", and its child "DevMenu" is the object the
			// tests look for; it stays only when showLevelPicker is set.
			Scene.Make("DevMenu", 0, 0, Scene.Make("picker").transform).transform.parent.gameObject.AddComponent<LevelPicker>();
			Transform ring = Scene.Make("ring").transform;
			// Chooses which menu component drives the same buttons and ring.
			if (rewired)
			{
				LevelMenu_buttonController c = Scene.Add<LevelMenu_buttonController>("menu");
				c.hintRing = ring;
				c.buttons = b;
			}
			else
			{
				LevelSelect s = Scene.Add<LevelSelect>("menu");
				// LevelSelect's own AudioSource lets a test check that a blocked move plays no
				// sound.
				s.gameObject.AddComponent<AudioSource>();
				s.hintRing = ring;
				s.buttons = b;
			}
		});
		EngineHost.Step();
		return b;
	}

	/// <summary>
	/// Both sides are local positions, so they match because the ring and buttons are at the scene
	/// root.
	/// </summary>
	static Vector3 Ring() { return GameObject.Find("ring").transform.localPosition; }
	static bool Pushed(Transform b) { return b.GetComponent<Animator>().GetBool("push"); }

	[Fact]
	public void LevelSelectMovesTheRingOverUnlockedLevelsAndConfirmLoadsOne()
	{
		// Three levels unlocked: the ring starts on the last unlocked button, b[2]. That button is
		// opaque and b[3] is transparent.
		PlayerPrefs.SetInt(Unlocked, 3);
		Transform[] b = Levels(5);
		Assert.Equal(b[2].localPosition, Ring());
		Assert.Equal(1f, b[2].GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(0f, b[3].GetComponent<SpriteRenderer>().color.a);
		Assert.True(b[0].Find("nit/Map_sheet_31").GetComponent<SpriteRenderer>().enabled);
		Assert.False(b[4].Find("nit").GetComponent<SpriteRenderer>().enabled);
		Assert.Null(GameObject.Find("unlockAll"));
		Assert.Null(GameObject.Find("DevMenu"));
		// Right from the last unlocked level wraps to the first, and Left from the first wraps
		// back to b[2].
		Scene.Tap(KeyCode.RightArrow);
		Assert.Equal(b[0].localPosition, Ring());
		// Waits 0.2 between moves, since the menu takes at most one step per fifth of a second.
		EngineHost.Run(0.2f);
		Scene.Tap(KeyCode.LeftArrow);
		Assert.Equal(b[2].localPosition, Ring());
		EngineHost.Run(0.2f);
		// Left moves the ring to b[1]. Return pushes that button and plays its sound once, and
		// after 0.4 scene "L2" loads.
		Scene.Tap(KeyCode.LeftArrow);
		Scene.Tap(KeyCode.Return);
		Assert.True(Pushed(b[1]));
		Assert.Single(b[1].GetComponent<AudioSource>().played);
		EngineHost.Run(0.4f);
		Assert.Equal("L2", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void NewPlayerHasOnlyTheFirstLevelAndLockedLevelsRefuseClicks()
	{
		// Both developer settings are on, so the unlock/reset buttons and the level picker stay in
		// the scene.
		_GAME_SETTINGS.showUnlockAllLevelsButton = _GAME_SETTINGS.showLevelPicker = true;
		Transform[] b = Levels(3);
		Assert.Equal(b[0].localPosition, Ring());
		Assert.True(b[0].GetComponent<LevelMenu_Button>().isUnlocked);
		Assert.False(b[1].GetComponent<LevelMenu_Button>().isUnlocked);
		// With only level 1 unlocked, Right has nowhere to go: the ring stays put and the menu
		// plays no sound.
		Scene.Tap(KeyCode.RightArrow);
		Assert.Equal(b[0].localPosition, Ring());
		Assert.Empty(GameObject.Find("menu").GetComponent<AudioSource>().played);
		// Clicking locked level 2 neither pushes it nor loads a scene, so the loaded scene name
		// stays empty.
		EngineHost.ClickScreen(EngineHost.ScreenPoint(b[1].position));
		EngineHost.Run(0.4f);
		Assert.False(Pushed(b[1]));
		Assert.Equal("", Application.loadedLevelName);
		Assert.NotNull(GameObject.Find("DevMenu"));
		Assert.NotNull(GameObject.Find("resetAll"));
		// Unlock-all stores 21 and loads the level-select scene.
		GameObject.Find("unlock").GetComponent<LevelMenu_UnlockAllButton>().UnlockAllLevels();
		EngineHost.Step();
		Assert.Equal(21, PlayerPrefs.GetInt(Unlocked));
		Assert.Equal("Level_Select", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void LevelSelectMovesOneStepAPushAtMostEveryFifthOfASecondAndBackGoesHome()
	{
		PlayerPrefs.SetInt(Unlocked, 3);
		Transform[] b = Levels(3);
		// The axis is held for 20 frames but counts as one push: from b[2] the ring wraps once to
		// b[0].
		EngineHost.SetAxis("JoyStickL_GMF", 1);
		EngineHost.Step(20);
		EngineHost.SetAxis("JoyStickL_GMF", 0);
		EngineHost.Step();
		Assert.Equal(b[0].localPosition, Ring());
		// Two taps in the same instant move the ring only once, from b[0] to b[1], because of the
		// fifth-of-a-second limit.
		Scene.Tap(KeyCode.RightArrow);
		Scene.Tap(KeyCode.RightArrow);
		Assert.Equal(b[1].localPosition, Ring());
		// Back from level select loads Level00, build index 0.
		Scene.Tap(KeyCode.Escape);
		Assert.Equal("Level00", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void LevelMenuControllerGivesANewPlayerTheFirstLevelAndUsePushesIt()
	{
		// The controller variant also unlocks only level 1 for a new player; E acts as use and
		// loads L1 after 0.4.
		Transform[] b = Levels(3, true);
		Assert.Equal(b[0].localPosition, Ring());
		Assert.False(b[1].GetComponent<LevelMenu_Button>().isUnlocked);
		Scene.Tap(KeyCode.E);
		EngineHost.Run(0.4f);
		Assert.Equal("L1", Application.loadedLevelName);
		NoErrors();
	}

	// The home menu: ButtonSetting with three highlight frames and buttons; a click reports its index.
	static ButtonSetting Home(Action<int> click)
	{
		// All three highlight frames start inactive.
		ButtonSetting s = null;
		EngineHost.Build(() =>
		{
			Scene.Add<KeyInputCode>("keys");
			GameObject gui = Scene.Make("gui", 0, 0, Scene.Make("home").transform);
			gui.AddComponent<PauseMenu>();
			s = gui.AddComponent<ButtonSetting>();
			s.btnObjs = new GameObject[3];
			s.btns = new Button[3];
			for (int i = 0; i < 3; i++)
			{
				// Copies the loop index so each listener reports its own button; capturing i would
				// give every listener the value 3.
				int k = i;
				s.btnObjs[i] = Off("frame" + i);
				s.btns[i] = Scene.Add<Button>("btn" + i);
				s.btns[i].onClick.AddListener(() => click(k));
			}
		});
		EngineHost.Step();
		return s;
	}

	/// <summary>
	/// Index of the first lit frame, or -1 when none is lit.
	/// </summary>
	static int Lit(ButtonSetting s) { return Array.FindIndex(s.btnObjs, o => o.activeSelf); }

	[Fact]
	public void HomeMenuWrapsOverItsThreeButtonsAndConfirmClicks()
	{
		List<int> clicks = new List<int>();
		ButtonSetting s = Home(clicks.Add);
		// The home menu starts on the middle button.
		Assert.Equal(1, Lit(s));
		Scene.Tap(KeyCode.LeftArrow);
		Assert.Equal(0, Lit(s));
		Assert.Same(s.btns[0].gameObject, Selectable.selected);
		// Left from button 0 wraps to 2, and Right from 2 wraps back to 0.
		Scene.Tap(KeyCode.LeftArrow);
		Assert.Equal(2, Lit(s));
		Scene.Tap(KeyCode.RightArrow);
		// Holding the axis for five frames moves only once, from 0 to 1, and leaves exactly one
		// frame lit.
		EngineHost.SetAxis("JoyStickL_GMF", 1);
		EngineHost.Step(5);
		EngineHost.SetAxis("JoyStickL_GMF", 0);
		EngineHost.Step();
		Assert.Single(s.btnObjs, o => o.activeSelf);
		Assert.Equal(1, Lit(s));
		Scene.Tap(KeyCode.Return);
		Assert.Equal(new[] { 1 }, clicks);
		NoErrors();
	}

	// The pause menu: PauseSelect, the closed menu and help panels, and the gui object with PauseMenu and ExitControll.
	static PauseSelect Pause()
	{
		// The menu, help panel and all three frames start inactive.
		PauseSelect p = null;
		EngineHost.Build(() =>
		{
			GameObject gui = Scene.Make("gui");
			gui.AddComponent<PauseMenu>();
			gui.AddComponent<ExitControll>().exitButtons = new[] { Scene.Make("exitYes") };
			p = Scene.Add<PauseSelect>("pause");
			p.gameObject.AddComponent<AudioSource>();
			p.guiScript = gui.transform;
			p.pauseControll = Off("menu").transform;
			p.gamepadBG = Off("help").transform;
			p.yesFrame = Off("yesFrame").AddComponent<Image>();
			p.noFrame = Off("noFrame").AddComponent<Image>();
			p.gamepadFrame = Off("helpFrame").AddComponent<Image>();
			p.yesBtn = Scene.Add<Button>("yes");
			p.noBtn = Scene.Add<Button>("no");
			p.gamepadBtn = Scene.Add<Button>("helpBtn");
		});
		EngineHost.Step();
		return p;
	}

	[Fact]
	public void EscapeOpensThePauseMenuContinueClosesItAndDownSendsUse()
	{
		PauseSelect p = Pause();
		GameObject menu = p.pauseControll.gameObject;
		// With the menu closed, the "no" frame is already the lit choice.
		Assert.True(p.noFrame.gameObject.activeSelf);
		// Escape opens the menu, stops time (timeScale 0) and plays the pause sound once.
		Scene.Tap(KeyCode.Escape);
		Assert.True(menu.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Single(p.GetComponent<AudioSource>().played);
		// Up confirms the lit "no" choice, which continues: the menu closes and time runs again.
		// The exit buttons are not found active.
		Scene.Tap(KeyCode.UpArrow);
		Assert.False(menu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(GameObject.Find("exitYes"));
		// With the menu closed, Down becomes a USE press that shows on the next frame.
		Scene.Tap(KeyCode.DownArrow);
		EngineHost.Step();
		Assert.True(CrossPlatformInputManager.GetButtonDown("USE"));
		NoErrors();
	}

	[Fact]
	public void PauseChoicesActOnlyInTheOpenMenuAndBackClosesHelpFirst()
	{
		PauseSelect p = Pause();
		GameObject menu = p.pauseControll.gameObject, help = p.gamepadBG.gameObject;
		// Up does nothing while the menu is closed.
		Scene.Tap(KeyCode.UpArrow);
		Assert.False(menu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Scene.Tap(KeyCode.Escape);
		// Right selects the help button, and Up opens the help panel.
		Scene.Tap(KeyCode.RightArrow);
		Assert.Same(p.gamepadBtn.gameObject, Selectable.selected);
		Scene.Tap(KeyCode.UpArrow);
		Assert.True(help.activeSelf);
		// While help is open, the menu choices don't act: Left then Up leaves both panels open.
		Scene.Tap(KeyCode.LeftArrow);
		Scene.Tap(KeyCode.UpArrow);
		Assert.True(menu.activeSelf && help.activeSelf);
		// The first Escape closes only help and keeps the game paused; the second closes the menu
		// and restores time.
		Scene.Tap(KeyCode.Escape);
		Assert.True(menu.activeSelf);
		Assert.False(help.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Scene.Tap(KeyCode.Escape);
		Assert.False(menu.activeSelf);
		Assert.Equal(1f, Time.timeScale);
		Scene.Tap(KeyCode.Escape);
		// Left selects "yes", and Up then loads level select with time scale back at 1.
		Scene.Tap(KeyCode.LeftArrow);
		Assert.Same(p.yesBtn.gameObject, Selectable.selected);
		Scene.Tap(KeyCode.UpArrow);
		Assert.Equal("Level_Select", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		NoErrors();
	}

	// The on-screen keyboard, closed: keys "1", "2" and delete in a row, typing into the given field.
	static GameObject Keyboard()
	{
		KeyboardMgr kb = Scene.Add<KeyboardMgr>("keyboard");
		GameObject bg = kb.m_breakground = Off("keys", kb.transform);
		KeyboardCtrl c = bg.AddComponent<KeyboardCtrl>();
		// Three keys in a row: "1", "2" and delete.
		c.items = new BaseItem[3];
		for (int i = 0; i < 3; i++)
		{
			CursorItem it = Scene.Add<CursorItem>("key" + i, 0, 0, bg.transform);
			it.chooseImgObj = Off("on", it.transform);
			it.button = it.gameObject.AddComponent<Button>();
			c.items[i] = it;
		}
		for (int i = 0; i < 3; i++)
			((CursorItem)c.items[i]).dirItems = new[] { null, null, i > 0 ? c.items[i - 1] : null, i < 2 ? c.items[i + 1] : null };
		((CursorItem)c.items[0]).button.onClick.AddListener(() => kb.InputKey("1"));
		((CursorItem)c.items[1]).button.onClick.AddListener(() => kb.InputKey("2"));
		((CursorItem)c.items[2]).button.onClick.AddListener(kb.DeleteKey);
		// Returns the inactive key panel; ShowPanel activates it.
		return bg;
	}

	[Fact]
	public void OnScreenKeyboardTypesIntoTheFieldAndEscapeClosesIt()
	{
		InputField f = null;
		GameObject bg = null;
		EngineHost.Build(() =>
		{
			Scene.Add<KeyInputCode>("input");
			f = Scene.Add<InputField>("field");
			bg = Keyboard();
		});
		KeyboardMgr.Instance.ShowPanel(f);
		EngineHost.Step();
		Assert.Equal(UIActive.keyPanel, UIStateCtr.NowActive);
		// Return types "1", and Right then Return types "2".
		Scene.Tap(KeyCode.Return);
		Scene.Tap(KeyCode.RightArrow);
		Scene.Tap(KeyCode.Return);
		Assert.Equal("12", f.text);
		// The highlight has moved from key 0 to key 1.
		Assert.False(bg.transform.Find("key0/on").gameObject.activeSelf);
		Assert.True(bg.transform.Find("key1/on").gameObject.activeSelf);
		// Right then Return presses delete, which removes the last character.
		Scene.Tap(KeyCode.RightArrow);
		Scene.Tap(KeyCode.Return);
		Assert.Equal("1", f.text);
		// Escape hides the keyboard and leaves no panel active.
		Scene.Tap(KeyCode.Escape);
		Assert.False(bg.activeSelf);
		Assert.Equal(UIActive.none, UIStateCtr.NowActive);
		NoErrors();
	}

	[Fact]
	public void ModalPanelsLockTheMenuKeysAndOneEscapeClosesOnePanel()
	{
		List<int> clicks = new List<int>();
		ButtonSetting s = Home(clicks.Add);
		TipMgr tip = null;
		QRCodeMgr qr = null;
		InputField f = null;
		GameObject keys = null;
		EngineHost.Build(() =>
		{
			tip = Scene.Add<TipMgr>("tip");
			tip.m_breakground = Off("tipBG", tip.transform);
			tip.m_breakground.AddComponent<TipPanel>();
			qr = Scene.Add<QRCodeMgr>("qr");
			qr.m_breakground = Off("qrBG", qr.transform);
			qr.m_breakground.AddComponent<QRCodePanel>();
			f = Scene.Add<InputField>("field");
			keys = Keyboard();
		});
		bool confirmed = false, hid = false, qrHid = false;
		// Shows the tip over the home menu, and two frames let the panel take the keys.
		tip.ShowPanel(() => confirmed = true);
		EngineHost.Step(2);
		// Left and Return act on the tip, not the home menu: the tip's callback runs, the home
		// menu still lights button 1, and nothing is clicked.
		Scene.Tap(KeyCode.LeftArrow);
		Scene.Tap(KeyCode.Return);
		Assert.True(confirmed);
		Assert.False(tip.m_breakground.activeSelf);
		Assert.Equal(1, Lit(s));
		Assert.Empty(clicks);
		// Waits 0.2 until the key lock after closing the tip is released; only then does Return
		// click home button 1.
		EngineHost.Run(0.2f);
		Assert.False(UIStateCtr.IsLockKeyInput);
		Scene.Tap(KeyCode.Return);
		Assert.Equal(new[] { 1 }, clicks);

		KeyboardMgr.Instance.ShowPanel(f);
		// A tip over the open keyboard, with a confirm callback that would reset confirmed to
		// false.
		tip.ShowPanel(() => confirmed = false);
		tip.eHidePanel = () => hid = true;
		EngineHost.Step();
		// Escape hides only the tip and runs eHidePanel but not the confirm callback, so confirmed
		// stays true. The keyboard stays open and active.
		Scene.Tap(KeyCode.Escape);
		Assert.True(hid && confirmed);
		Assert.False(tip.m_breakground.activeSelf);
		Assert.True(keys.activeSelf);
		Assert.Equal(UIActive.keyPanel, UIStateCtr.NowActive);
		// A second Escape closes the keyboard.
		Scene.Tap(KeyCode.Escape);
		Assert.False(keys.activeSelf);

		// The QR panel follows the same rule: one Escape runs its hide callback and leaves no
		// panel active.
		qr.eHidePanel = () => qrHid = true;
		qr.ShowPanel();
		EngineHost.Step();
		Assert.Equal(UIActive.QRCodePanel, UIStateCtr.NowActive);
		Scene.Tap(KeyCode.Escape);
		Assert.True(qrHid);
		Assert.False(qr.m_breakground.activeSelf);
		Assert.Equal(UIActive.none, UIStateCtr.NowActive);
		NoErrors();
	}

	[Fact]
	public void TouchSettingChoosesTobysInputPathTheTouchControlsAndTheGuides()
	{
		// Touch control off: Toby moves right under D, the gamepad guide hides and the remote
		// guide shows.
		_GAME_SETTINGS.touchControll = false;
		PlayerControllerTouchLayer toby = null;
		GameObject pad = null, remote = null;
		SpriteRenderer r = null;
		EngineHost.Build(() =>
		{
			toby = Scene.Level();
			setPlayerCtr c = Scene.Add<setPlayerCtr>("guide");
			c.shouBing = pad = Scene.Make("pad");
			c.yaoKongQi = remote = Off("remote");
			Scene.Add<TouchControlsCanvas>("touchUI");
			Scene.Add<tvOSremoteHint>("hint");
			r = Scene.Add<SpriteRenderer>("spine");
			SpineSortingLayer l = r.gameObject.AddComponent<SpineSortingLayer>();
			l.layer = 4;
			l.sortingLayerName = "Player";
		});
		Scene.Hold(KeyCode.D, 20);
		Assert.True(toby.transform.position.x > 0.2f);
		Assert.False(pad.activeSelf);
		Assert.True(remote.activeSelf);
		// The guide choice is saved to PlayerPrefs as 1.
		Assert.Equal(1, PlayerPrefs.GetInt("setPlayerCtr"));
		// With touch off, the touch canvas and remote hint are not found active.
		Assert.Null(GameObject.Find("touchUI"));
		Assert.Null(GameObject.Find("hint"));
		// SpineSortingLayer copies its layer name and order onto the renderer.
		Assert.Equal("Player", r.sortingLayerName);
		Assert.Equal(4, r.sortingOrder);
		NoErrors();

		// Rebuilds from a fresh engine with touch control on and the platform set to tvOS.
		EngineHost.Reset();
		_GAME_SETTINGS.touchControll = true;
		EngineHost.SetPlatform(RuntimePlatform.tvOS);
		EngineHost.Build(() =>
		{
			toby = Scene.Level();
			Scene.Add<TouchControlsCanvas>("touchUI");
			Scene.Add<tvOSremoteHint>("hint");
		});
		Scene.Hold(KeyCode.D, 20);
		// Here the keyboard does not move Toby, and the touch canvas and remote hint are found
		// active.
		Assert.Equal(0f, toby.transform.position.x);
		Assert.NotNull(GameObject.Find("touchUI"));
		Assert.NotNull(GameObject.Find("hint"));
		NoErrors();
	}

	[Fact]
	public void DeveloperToolsSwitchTestLevelsPrintWhatIsPressedAndLoadTheirScenes()
	{
		// The target scene of the dev button; its own dev button at x = 3 leads on to __DevScene.
		EngineHost.AddScene("LS_04-05", () =>
		{
			Scene.MainCamera();
			Scene.Add<touchController>("touch");
			Scene.Make("dev", 3, 0).AddComponent<BoxCollider2D>().gameObject.AddComponent<_DevScene_DevButton>();
		});
		GameObject[] lv = new GameObject[3];
		Animator a = null;
		_DevScene_TestLevelSwitcher sw = null;
		_Test_FpsCounter fps = null;
		EngineHost.Build(() =>
		{
			Scene.MainCamera();
			Scene.Add<touchController>("touch");
			GameObject b = Scene.Make("05", 2, 0);
			b.AddComponent<BoxCollider2D>();
			a = b.AddComponent<Animator>();
			b.AddComponent<AudioSource>().clip = new AudioClip();
			b.AddComponent<__DevScene_buttonClick>();
			sw = Scene.Add<_DevScene_TestLevelSwitcher>("switcher");
			for (int i = 0; i < 3; i++) lv[i] = Scene.Make("test" + i);
			sw.testLevels = lv;
			Scene.Add<GUI_DevMenuButton02>("devGui");
			Scene.Add<testKey>("testKey");
			Scene.Add<TEST_gamepadInput>("padTest");
			fps = Scene.Add<_Test_FpsCounter>("fps");
			fps.uiText = Scene.Add<Text>("fpsText");
		});
		EngineHost.Step();
		// The switcher starts with only the first test level active, and the third switch wraps
		// back to the first.
		Assert.Equal(new[] { true, false, false }, lv.Select(l => l.activeSelf));
		sw.SwitchTestLevel();
		sw.SwitchTestLevel();
		Assert.Equal(new[] { false, false, true }, lv.Select(l => l.activeSelf));
		sw.SwitchTestLevel();
		Assert.Equal(new[] { true, false, false }, lv.Select(l => l.activeSelf));
		// Each developer tool logs what it received: the GUI label click, joystick button 3 and
		// the horizontal axis.
		EngineHost.ClickLabel("OtherTestLevel");
		EngineHost.Press(KeyCode.JoystickButton3);
		EngineHost.SetAxis("Horizontal", 1);
		EngineHost.Step();
		Assert.Contains("implement other test level method", EngineHost.Log);
		Assert.Contains("button  03", EngineHost.Log);
		Assert.Contains("水平轴的偏移", EngineHost.Log);
		// After 0.6 the FPS counter has written "50 FPS" and disabled its text.
		EngineHost.Run(0.6f);
		Assert.Equal("50 FPS", fps.uiText.text);
		Assert.False(fps.uiText.enabled);
		// Clicking the button at x = 2 sets its "Push" trigger and plays its clip once; after 0.6
		// its scene loads.
		EngineHost.ClickScreen(EngineHost.ScreenPoint(new Vector2(2, 0)));
		EngineHost.Step();
		Assert.True(a.GetBool("Push"));
		Assert.Single(a.GetComponent<AudioSource>().played);
		EngineHost.Run(0.6f);
		Assert.Equal("LS_04-05", Application.loadedLevelName);
		EngineHost.ClickScreen(EngineHost.ScreenPoint(new Vector2(3, 0)));
		EngineHost.Step();
		Assert.Equal("__DevScene", Application.loadedLevelName);
		NoErrors();
	}
}
