/*
 * Exercises the level puzzle scripts by wiring each puzzle by hand and then driving it the way a
 * player would: arrow and E taps, screen clicks, gamepad buttons and stick pushes, or moving Toby
 * in and out of trigger zones. Level builds the standard level plus a gate Door2Controller and
 * sets toby, ct and gate. The builders L03, L06, L12, L15 and L18 read those fields, so they must
 * run after Level; all but L03 also store their parts in fields that the tests read. The frozen
 * state checked throughout means that both Toby's controller and his skeleton AudioSource are
 * disabled. Every test ends with NoErrors.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PuzzleTests : EngineTest
{
	/// <summary>
	/// Pure green and red, compared exactly against the colors that the lights and the confirm
	/// button end up with.
	/// </summary>
	static readonly Color Green = new Color(0, 1, 0), Red = new Color(1, 0, 0);
	PlayerControllerTouchLayer toby;
	ControllType ct;
	Door2Controller gate;

	static GameObject Make(string n, float x = 0, float y = 0, Transform p = null) { return Scene.Make(n, x, y, p); }
	static T[] Each<T>(int k, Func<int, T> f) { return Enumerable.Range(0, k).Select(f).ToArray(); }
	/// <summary>
	/// Sets a public field by name, for fields the builders name in a loop, such as znakShadow01 to
	/// 06 or znak01 to 15. Type.GetField returns null for a name it does not find, so a misspelt
	/// name fails with a NullReferenceException.
	/// </summary>
	static void Set(object o, string f, object v) { o.GetType().GetField(f).SetValue(o, v); }
	/// <summary>
	/// Passes wait on to Scene.Tap for every tap. Puzzles with a delay between presses use larger
	/// waits, such as 16 or 20.
	/// </summary>
	static void Tap(KeyCode k, int n = 1, int wait = 12) { for (int i = 0; i < n; i++) Scene.Tap(k, wait); }
	/// <summary>
	/// Taps at most 30 times and stops as soon as done is true. Reaching the limit is not a
	/// failure, so callers assert the outcome afterwards.
	/// </summary>
	static void Until(Func<bool> done, KeyCode k, int wait = 12) { for (int i = 0; i < 30 && !done(); i++) Tap(k, 1, wait); }
	static void To(Func<int> pos, int n) { Until(() => pos() == n, KeyCode.RightArrow); }
	/// <summary>
	/// Clicks the screen point under the component's world position, then steps once so the click
	/// is handled before the next assertion.
	/// </summary>
	static void Click(Component c) { EngineHost.ClickScreen(EngineHost.ScreenPoint(c.transform.position)); EngineHost.Step(); }
	static void Click(GameObject g) { Click(g.transform); }
	/// <summary>
	/// Holds the stick for three frames, then centres it for one, so each call is a single push; a
	/// puzzle that steps once per push should count it as one move.
	/// </summary>
	static void Stick(float v) { EngineHost.SetAxis("JoyStickL_GMF", v); EngineHost.Step(3); EngineHost.SetAxis("JoyStickL_GMF", 0); EngineHost.Step(); }
	static bool[] On(GameObject[] gs) { return gs.Select(g => g.activeSelf).ToArray(); }
	AudioSource TobyAudio { get { return toby.transform.Find("skeleton").GetComponent<AudioSource>(); } }
	bool Frozen { get { return !toby.enabled && !TobyAudio.enabled; } }
	/// <summary>
	/// Teleports Toby to x on the ground line and steps once so that zones see him enter or leave.
	/// </summary>
	void Walk(float x) { toby.transform.position = new Vector3(x, 0, 0); EngineHost.Step(); }

	/// <summary>
	/// Besides Scene.Level at x, adds a touchController and a gate at x 10. The gate's door child
	/// and posA start at its origin and posB sits 2 up; once opened, the door is expected above y
	/// 1.
	/// </summary>
	void Level(float x = 0)
	{
		toby = Scene.Level(x);
		ct = toby._GM.GetComponent<ControllType>();
		Make("touch").AddComponent<touchController>();
		GameObject d = Make("gate", 10);
		foreach (string n in new[] { "door", "posA" }) Make(n, 0, 0, d.transform);
		Make("posB", 0, 2, d.transform);
		gate = d.AddComponent<Door2Controller>();
		gate.particles = new ParticleSystem[0];
	}

	/// <summary>
	/// Six buttons named button01 to button06 at x = -4, -2.5, -1, 0.5, 2 and 3.5 all share the
	/// same six shadow objects. The puzzle sends OpenDoor to the gate.
	/// </summary>
	L03_puzzleButton[] L03(GameObject panel)
	{
		panel.AddComponent<AudioSource>();
		L03_puzzle p = panel.AddComponent<L03_puzzle>();
		p.toby = toby; p.puzzle = panel; p.controlledObject = gate.gameObject; p.messageToSend = "OpenDoor";
		GameObject[] sh = Each(6, i => Make("shadow", 0, 0, panel.transform));
		return Each(6, i =>
		{
			GameObject g = Make("button0" + (i + 1), i * 1.5f - 4, 0, panel.transform);
			g.AddComponent<AudioSource>(); g.AddComponent<BoxCollider2D>();
			L03_puzzleButton b = g.AddComponent<L03_puzzleButton>();
			b.puzzleMainScript = p;
			for (int j = 0; j < 6; j++) Set(b, "znakShadow0" + (j + 1), sh[j]);
			return b;
		});
	}

	/// <summary>
	/// Pressed flags in button order, so index 0 is button01.
	/// </summary>
	static bool[] Down(L03_puzzle p) { return new[] { p.button01, p.button02, p.button03, p.button04, p.button05, p.button06 }; }

	[Fact]
	public void Level3SymbolsShownInThePanelZoneAndPushedWithTheCursorOpenTheWall()
	{
		GameObject panel = null;
		puzzlePanelShowHide zone = null;
		L03_puzzleHintController h = null;
		EngineHost.Build(() =>
		{
			Level(3);
			panel = Make("Puzzle", 0, 3);
			L03_puzzleButton[] b = L03(panel);
			GameObject g = Make("hint", 0, 0, panel.transform);
			g.AddComponent<AudioSource>();
			h = g.AddComponent<L03_puzzleHintController>();
			h._GM = ct; h.Puzzle = panel; h.toby = toby; h.buttons = b;
			h.whiteHint = Scene.Add<SpriteRenderer>("white", 0, 0, g.transform).transform;
			h.positions = b.Select(x => x.transform).ToArray();
			panel.SetActive(false);
			GameObject z = Scene.Zone(Make("zone", 3), 1, 2);
			z.AddComponent<AudioSource>();
			zone = z.AddComponent<puzzlePanelShowHide>();
			zone.PlayerCollider = toby.GetComponent<BoxCollider2D>(); zone.puzzlePanel = panel; zone.toby = toby;
		});
		// Level(3) places Toby inside the zone at x 3, so after 1.1 s the panel shows and Toby is
		// frozen. Walking to -10 hides the panel and gives him back, and walking right from 1
		// brings it up again.
		EngineHost.Run(1.1f);
		Assert.True(panel.activeSelf && zone.isPuzzleVisible && Frozen);
		Walk(-10);
		Assert.True(!panel.activeSelf && toby.enabled && TobyAudio.enabled);
		Walk(1);
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.RunUntil(() => panel.activeSelf, 2);
		EngineHost.Release(KeyCode.RightArrow);
		EngineHost.Run(3);
		Assert.True(panel.activeSelf && Frozen);
		// The second left tap is expected to land on position 6, with the white hint over the
		// sixth button, so the cursor wraps below the first position. A right tap and a 15-frame
		// hold then leave it on 3.
		Tap(KeyCode.LeftArrow);
		Tap(KeyCode.E);
		Tap(KeyCode.LeftArrow);
		Assert.Equal(6, h.positionNum);
		Assert.True(h.whiteHint.position == h.positions[5].position);
		Tap(KeyCode.E);
		Tap(KeyCode.RightArrow);
		Scene.Hold(KeyCode.RightArrow, 15);
		Assert.Equal(3, h.positionNum);
		Assert.False(gate.isDoorOpened);
		Tap(KeyCode.E);
		EngineHost.Run(1);
		// Three pushed symbols open the gate, free Toby and destroy the panel; comparing panel
		// with null uses Unity's equality for destroyed objects.
		Assert.True(gate.isDoorOpened && toby.enabled && TobyAudio.enabled && panel == null);
		NoErrors();
	}

	[Fact]
	public void Level3ClicksKeepAtMostThreeDownAndAReloadedLevelCountsAfresh()
	{
		L03_puzzleButton[] b = null;
		// Registering the builder under Level03 means each LoadLevel reruns it, which replaces b
		// with the buttons of a fresh puzzle.
		EngineHost.AddScene("Level03", () => { Level(); b = L03(Make("Puzzle", 0, 3)); });
		Application.LoadLevel("Level03");
		EngineHost.Step(2);
		// Clicking indices 0, 1, 3 and 2 keeps only the first three down, because the fourth is
		// refused while three are already down. Releasing index 1 then lets index 2 go down.
		foreach (int i in new[] { 0, 1, 3, 2 }) Click(b[i]);
		L03_puzzle p = b[0].puzzleMainScript;
		Assert.Equal(new[] { true, true, false, true, false, false }, Down(p));
		Assert.True(b[0].znakShadow02.activeSelf);
		Click(b[1]); Click(b[2]);
		Assert.Equal(new[] { true, false, true, true, false, false }, Down(p));
		Assert.False(p.puzzleOK);
		// After the reload, clicks on 0, 2 and 5 solve the new puzzle from zero, so nothing
		// counted before the reload carries over.
		Application.LoadLevel("Level03");
		EngineHost.Step(2);
		foreach (int i in new[] { 0, 2, 5 }) Click(b[i]);
		Assert.True(b[0].puzzleMainScript.puzzleOK);
		NoErrors();
	}

	[Fact]
	public void Level3GamepadPuzzleLightsAtMostThreeAndSlots025LoadLevel4()
	{
		Level03_puzzle p = null;
		GameObject[] lit = null, fr = null;
		EngineHost.Build(() =>
		{
			Level();
			GameObject g = Make("puzzle", 0, 3);
			g.AddComponent<AudioSource>();
			p = g.AddComponent<Level03_puzzle>();
			p.puzzle = g.transform; p.toby = toby;
			p.buttons = lit = Each(6, i => Make("lit", i, 0, g.transform));
			p.buttonFrames = fr = Each(6, i => Make("frame", i, 0, g.transform));
			// Every lit marker and every frame except the first start inactive, so slot 0 is
			// selected. Toby starts disabled, as if the puzzle were open.
			foreach (GameObject o in lit.Concat(fr.Skip(1))) o.SetActive(false);
			toby.enabled = false;
		});
		EngineHost.Step();
		// Button 1 closes the puzzle and gives Toby back. With the puzzle inactive, buttons 1 and
		// 0 neither re-enable Toby nor light slot 0.
		Scene.Tap(KeyCode.JoystickButton1);
		Assert.False(p.puzzle.gameObject.activeSelf);
		Assert.True(toby.enabled);
		toby.enabled = false;
		Scene.Tap(KeyCode.JoystickButton1);
		Scene.Tap(KeyCode.JoystickButton0);
		Assert.False(toby.enabled || lit[0].activeSelf);
		p.puzzle.gameObject.SetActive(true);
		// One stick push left from slot 0 wraps to slot 5, which then has the only active frame.
		Stick(-1);
		Assert.Equal(new[] { false, false, false, false, false, true }, On(fr));
		Stick(1);
		// Slots 0 to 3 each get a press, slot 0 twice, and only 0, 1 and 2 end up lit. With three
		// lit, the press on slot 3 is refused, and no level loads yet.
		Scene.Tap(KeyCode.JoystickButton0);
		for (int i = 0; i < 4; i++) { Scene.Tap(KeyCode.JoystickButton0); Stick(1); }
		Assert.Equal(new[] { true, true, true, false, false, false }, On(lit));
		Assert.Equal("", Application.loadedLevelName);
		// The moves back and the presses of buttons 1 and 0 that follow are expected to end with
		// Level04 loaded.
		Stick(-1); Stick(-1); Stick(-1);
		Scene.Tap(KeyCode.JoystickButton1);
		Stick(-1); Stick(-1);
		Scene.Tap(KeyCode.JoystickButton1);
		Scene.Tap(KeyCode.JoystickButton0);
		Assert.Equal("Level04", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void Level4PumpCountsPullsOnlyOnceTheBucketIsFreeThenLowersTheRopeAndOpensTheDoor()
	{
		L04_nadrzController n = null;
		L04_kyblLanoController k = null;
		ParticleSystem water = null;
		EngineHost.Build(() =>
		{
			Level(3);
			GameObject kg = Make("kybl");
			kg.AddComponent<AudioSource>();
			k = kg.AddComponent<L04_kyblLanoController>();
			k.posA = Make("a", 0, 0, kg.transform).transform; k.posB = Make("b", 0, -3, kg.transform).transform;
			k.lano1 = Make("lano1", 0, 0, kg.transform).transform; k.door = gate;
			k.lano2 = Make("lano2", 0, 0, kg.transform).AddComponent<Rigidbody2D>();
			k.lano2.isKinematic = true;
			GameObject ng = Make("nadrz");
			ng.AddComponent<AudioSource>();
			n = ng.AddComponent<L04_nadrzController>();
			// n needs two pulls, and the rope lano2 on the bucket starts kinematic.
			n.lano = Make("lano", 0, 0, ng.transform).transform; n.mainLano = k; n.lanoKybl1 = k.lano2; n.numberOfPullsNeeded = 2;
			n.waterParticle = water = Scene.Add<ParticleSystem>("water");
			GameObject pg = Scene.Zone(Make("pump", 3), 2, 2);
			pg.AddComponent<AudioSource>(); pg.AddComponent<Animator>();
			L04_cerpadloPaka c = pg.AddComponent<L04_cerpadloPaka>();
			c.paka_paka = Make("handle", 0, 0, pg.transform);
			c.paka_svetlo = Scene.Add<SpriteRenderer>("light", 0, 0, pg.transform).gameObject;
			c.waterParticles = water; c._GM = toby._GM; c.objectToControl = ng; c.messageToSend = "PullLever"; c.isPakaActive = true;
		});
		EngineHost.Step(2);
		// Three E taps at the pump at x 3 start the water but count no pull while the bucket is
		// held. After ReleaseLano2, two taps reach numberOfPullsNeeded.
		Tap(KeyCode.E, 3);
		Assert.True(water.isPlaying);
		Assert.Equal(0, n.pullsNumber);
		k.SendMessage("ReleaseLano2");
		Tap(KeyCode.E, 2);
		Assert.Equal(2, n.pullsNumber);
		Assert.False(gate.isDoorOpened);
		// Opening takes time: 2 s later the door has moved past y 1 toward posB at 2, and lano1
		// has been lowered below its start.
		EngineHost.Run(2);
		Assert.True(gate.isDoorOpened && gate.door.localPosition.y > 1 && k.lano1.localPosition.y < -0.01f);
		NoErrors();
	}

	[Fact]
	public void Level6TimedSwitchesOnlyTogetherUnlockTheLeverThatOpensTheCeiling()
	{
		L06_switch s1 = null, s2 = null;
		L06_timingSwitchesController t = null;
		L00_paka l = null;
		Animator ceil = null;
		Door2Controller mini = null;
		// Each switch is a zone 1 wide and 2 high at x, with Button and light sprites as children.
		Func<float, L06_switch> sw = x =>
		{
			GameObject g = Scene.Zone(Make("switch", x), 1, 2);
			g.AddComponent<AudioSource>();
			L06_switch s = g.AddComponent<L06_switch>();
			s.button = Scene.Add<SpriteRenderer>("Button", 0, 0, g.transform);
			s.lightCircle = Scene.Add<SpriteRenderer>("light", 0, 0, g.transform);
			return s;
		};
		EngineHost.Build(() =>
		{
			Level();
			mini = gate;
			s1 = sw(0); s2 = sw(4);
			GameObject cg = Make("ceiling");
			ceil = cg.AddComponent<Animator>();
			cg.AddComponent<L06_CeilingDoor>().miniPuzzle = mini;
			GameObject lg = Scene.Zone(Make("lever", 8));
			lg.AddComponent<AudioSource>();
			l = lg.AddComponent<L00_paka>();
			l.paka_paka = Make("handle", 0, 0, lg.transform);
			l.objectToControl = new[] { cg }; l.messageToSend = new[] { "OpenDoor" };
			t = Make("timing").AddComponent<L06_timingSwitchesController>();
			t.switch1 = s1; t.switch2 = s2; t.ceilingDoorSwitch = l; t.ceilingDoor = cg.GetComponent<L06_CeilingDoor>();
			t.doorLight1 = Scene.Add<SpriteRenderer>("l1"); t.doorLight2 = Scene.Add<SpriteRenderer>("l2");
			t.lightCircle1 = Make("c1"); t.lightCircle2 = Make("c2"); t.colorOn = Green; t.colorOff = Red;
		});
		// Toby starts on switch 1. The switch and its light are off again 1 s later, so pressing
		// switch 2 after that and then the lever at 8 leaves the lever inactive and the ceiling
		// shut.
		EngineHost.Step(2);
		Tap(KeyCode.E);
		Assert.True(s1.isSwitchOn && t.lightCircle1.activeSelf);
		EngineHost.Run(1);
		Assert.False(s1.isSwitchOn || t.lightCircle1.activeSelf);
		Walk(4); Tap(KeyCode.E);
		Walk(8); Tap(KeyCode.E);
		Assert.False(l.isPakaActive || ceil.GetBool("open"));
		// After another second both switches are off. Pressing switch 2 and then switch 1 a few
		// frames apart sets unlockDoor and activates the lever, and the lever's OpenDoor opens the
		// ceiling at once.
		EngineHost.Run(1);
		Walk(4); Tap(KeyCode.E);
		Walk(0); Tap(KeyCode.E);
		Assert.True(t.unlockDoor && l.isPakaActive);
		Walk(8); Tap(KeyCode.E);
		Assert.True(ceil.GetBool("open"));
		// The mini gate opens only 2 s later. By then both switches are off and doorLight1 is
		// green.
		Assert.False(mini.isDoorOpened);
		EngineHost.Run(2);
		Assert.True(mini.isDoorOpened);
		Assert.False(s1.isSwitchOn || s2.isSwitchOn);
		Assert.Equal(Green, t.doorLight1.color);
		NoErrors();
	}

	L18_puzzleShowController sh;
	L06_puzzle p6;
	L06_puzzleController c6;

	/// <summary>
	/// Lays out 24 buttons named 1 to 24 in rows of six at x = i % 6 - 2.5 and y = i / 6 (integer
	/// division), so button 14 (i = 13) sits at (-1.5, 2). The panel zone at the origin contains
	/// Toby after Level, and the puzzle, cursor and show controller are wired to each other through
	/// p6, c6 and sh.
	/// </summary>
	GameObject[] L06()
	{
		GameObject pz = Make("puzzle06", 0, 1.5f);
		pz.AddComponent<AudioSource>();
		p6 = pz.AddComponent<L06_puzzle>();
		GameObject[] b = Each(24, i =>
		{
			GameObject g = Make((i + 1).ToString(), i % 6 - 2.5f, i / 6, pz.transform);
			g.AddComponent<SpriteRenderer>();
			g.AddComponent<BoxCollider2D>().size = new Vector2(.8f, .8f);
			g.AddComponent<L06_puzzleButton>().puzzleController = pz;
			return g;
		});
		p6.buttons = b; p6.isButtonsPushed = new bool[24]; p6.isCoversOpened = new bool[6];
		p6.covers = Each(7, i => Make("cover", 0, 0, pz.transform));
		p6.gateToOpen = gate.gameObject; p6.toby = toby; p6.UIcontrols = Make("ui");
		GameObject z = Scene.Zone(Make("panel"), 2, 2);
		p6.miniPuzzlePanelTrigger = z.GetComponent<BoxCollider2D>();
		sh = z.AddComponent<L18_puzzleShowController>();
		sh.PuzzlePanel_L06 = p6; sh.toby = toby;
		c6 = Make("cursor").AddComponent<L06_puzzleController>();
		c6._GM = ct; c6.puzzle = sh; c6.whiteHint = Scene.Add<SpriteRenderer>("white").transform;
		c6.buttons = b.Select(g => g.transform).ToArray();
		p6.puzzleWhiteHintControl = c6;
		return b;
	}

	[Fact]
	public void Level6SequenceShownAtThePanelAndPushedWithTheCursorOpensTheGate()
	{
		EngineHost.Build(() => { Level(); L06(); });
		EngineHost.Run(1.1f);
		Assert.True(sh.isPuzzleVisible && Frozen);
		// Pushing 1, 4, 6, 11, 14 and 21 opens all six covers and widens the cursor range to
		// maxPositionNum 25. The combination is still incomplete at position 24, and pushing it
		// there opens the gate, frees Toby and destroys the puzzle within 0.5 s.
		foreach (int n in new[] { 1, 4, 6, 11, 14, 21 }) { To(() => c6.positionNum, n); Tap(KeyCode.E); }
		Assert.True(p6.isCoversOpened.All(o => o));
		Assert.Equal(25, c6.maxPositionNum);
		To(() => c6.positionNum, 24);
		Assert.False(p6.isCombinationOK);
		Tap(KeyCode.E);
		EngineHost.Run(0.5f);
		Assert.True(gate.isDoorOpened && toby.enabled && TobyAudio.enabled && p6 == null);
		NoErrors();
	}

	[Fact]
	public void Level6WrongPushClosesEveryCoverAndLeavingThePanelGivesTobyBack()
	{
		GameObject[] b = null;
		GameObject pz = null;
		EngineHost.Build(() =>
		{
			Level();
			b = L06();
			pz = p6.gameObject;
			pz.SetActive(false);
			// This second zone carries the L06_puzzlePanel that shows the hidden puzzle object
			// when ButtonDown is pressed.
			Scene.Zone(Make("panel06"), 2, 2).AddComponent<L06_puzzlePanel>().puzzle = pz;
		});
		EngineHost.Run(1.1f);
		Assert.True(sh.isPuzzleVisible);
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step();
		Assert.True(pz.activeSelf);
		// Clicking button 1 opens cover 5 and widens maxPositionNum to 5, and a left tap from
		// position 1 wraps to 5, the top of that range.
		Click(b[0]);
		Assert.True(p6.isCoversOpened[5] && p6.isButtonsPushed[0]);
		Assert.Equal(5, c6.maxPositionNum);
		Tap(KeyCode.LeftArrow);
		Assert.Equal(5, c6.positionNum);
		// A wrong second button resets everything within 0.4 s: no cover is open, no button is
		// pushed, range and cursor are back to 1, and button 1 is recolored to match the untouched
		// button 6.
		Click(b[1]);
		EngineHost.Run(0.4f);
		Assert.False(p6.isCoversOpened.Any(o => o) || p6.isButtonsPushed.Any(o => o));
		Assert.Equal(1, c6.maxPositionNum);
		Assert.Equal(1, c6.positionNum);
		Assert.Equal(b[5].GetComponent<SpriteRenderer>().color, b[0].GetComponent<SpriteRenderer>().color);
		Walk(-10);
		Assert.False(sh.isPuzzleVisible || pz.activeSelf);
		Assert.True(toby.enabled && TobyAudio.enabled);
		NoErrors();
	}

	[Fact]
	public void Level6GamepadStickStepsOncePerPush()
	{
		GameObject[] fr = null, cv = null;
		EngineHost.Build(() =>
		{
			GameObject g = Make("puzzle06");
			Level06_puzzle p = g.AddComponent<Level06_puzzle>();
			p.puzzle06 = g.transform;
			p.covers = cv = Each(6, i => Make("cover", 0, 0, g.transform));
			// 26 frames, all inactive, against 6 covers; frame 0 is expected to be active after
			// one step.
			p.buttonFrames = fr = Each(26, i => Make("frame", 0, 0, g.transform));
			foreach (GameObject f in fr) f.SetActive(false);
		});
		EngineHost.Step();
		Assert.True(fr[0].activeSelf);
		Scene.Tap(KeyCode.JoystickButton0);
		Assert.False(cv[0].activeSelf);
		Stick(-1);
		// Each push moves the single lit frame by one, and the push after frame 4 returns to frame
		// 1.
		foreach (int lit in new[] { 1, 2, 3, 4, 1 })
		{
			Stick(1);
			Assert.Equal(fr.Select((f, i) => i == lit), On(fr));
		}
		// With covers 1 to 5 hidden as well, one push lights frames 1 and 18 together.
		foreach (GameObject c in cv.Take(5)) c.SetActive(false);
		Stick(1);
		Assert.Equal(fr.Select((f, i) => i == 1 || i == 18), On(fr));
		NoErrors();
	}

	L12_puzzleShower s12;
	L12_puzzleButtonClick[] k12;
	L12_puzzleController c12;

	/// <summary>
	/// Two knobs sit under a panel parked at y 20, and wantedPositions 1 and 1 make the solution.
	/// The mini panel zone at the origin sends ShowPuzzlePanel to the shower when E is tapped
	/// there.
	/// </summary>
	void L12()
	{
		GameObject s = Make("shower");
		s12 = s.AddComponent<L12_puzzleShower>();
		s12.puzzle = Make("knobs", 0, 20).transform; s12.toby = toby; s12.UIControls = new[] { Make("ui") };
		s12.buttons = k12 = Each(2, i =>
		{
			GameObject g = Make("knob", i * 2, 3, s12.puzzle);
			g.AddComponent<Animator>(); g.AddComponent<AudioSource>(); g.AddComponent<SpriteRenderer>();
			L12_puzzleButtonClick b = g.AddComponent<L12_puzzleButtonClick>();
			b.PuzzlePanel = s12;
			return b;
		});
		s12.wantedPositions = new[] { 1, 1 };
		s12.objectsToSendMessage = new[] { gate.gameObject }; s12.messagesToSend = new[] { "OpenDoor" };
		L12_puzzleMiniPanel m = Scene.Zone(Make("mini"), 2, 2).AddComponent<L12_puzzleMiniPanel>();
		m._GM = toby._GM; m.objectToControl = s; m.messageToSend = "ShowPuzzlePanel";
		c12 = Make("cursor").AddComponent<L12_puzzleController>();
		c12._GM = ct; c12.PuzzlePanel = s12; c12.buttons = k12; c12.whiteHint = Scene.Add<SpriteRenderer>("white").transform;
	}

	[Fact]
	public void Level12KnobsShownAtTheMiniPanelAndTurnedRightOpenTheGate()
	{
		EngineHost.Build(() => { Level(); L12(); });
		EngineHost.Run(1.1f);
		// Nothing shows until E is tapped at the mini panel, which moves the knobs to local 0 and
		// freezes Toby.
		Assert.False(s12.isPuzzleShowed);
		Tap(KeyCode.E);
		Assert.True(s12.isPuzzleShowed && s12.puzzle.localPosition == new Vector3(0, 0, 0) && Frozen);
		// Each knob is turned with E, waiting 16 frames per tap, until it reaches 1. The gate
		// opens only once the second knob also matches, and then the panel returns to y 20.
		Until(() => k12[0].actualPosition == 1, KeyCode.E, 16);
		Tap(KeyCode.RightArrow);
		Assert.False(gate.isDoorOpened);
		Until(() => k12[1].actualPosition == 1, KeyCode.E, 16);
		Assert.True(gate.isDoorOpened && toby.enabled && !s12.isPuzzleShowed);
		Assert.Equal(20, s12.puzzle.localPosition.y);
		NoErrors();
	}

	[Fact]
	public void Level12KnobTurnsOnceIn03sTheCursorWrapsAndLeavingHidesThePanel()
	{
		// With wanted positions 0 and 0, no turn below solves the panel.
		EngineHost.Build(() => { Level(); L12(); s12.wantedPositions = new[] { 0, 0 }; });
		EngineHost.Run(1.1f);
		Tap(KeyCode.E);
		int a = k12[1].actualPosition;
		// A left tap from knob 1 wraps to knob 2.
		Tap(KeyCode.LeftArrow);
		Assert.Equal(2, c12.positionNum);
		// Two E taps 3 frames apart turn the knob only once, for example from 4 to 4 % 4 + 1 = 1
		// or from 2 to 3. Its sorting order is 2 straight after the turn and 3 again after 0.3 s.
		Tap(KeyCode.E, 2, 3);
		Assert.Equal(a % 4 + 1, k12[1].actualPosition);
		Assert.Equal(2, k12[1].GetComponent<SpriteRenderer>().sortingOrder);
		EngineHost.Run(0.3f);
		Assert.Equal(3, k12[1].GetComponent<SpriteRenderer>().sortingOrder);
		Walk(-10);
		Assert.False(s12.isPuzzleShowed);
		Assert.True(toby.enabled && TobyAudio.enabled);
		NoErrors();
	}

	[Fact]
	public void PuzzlesPanelButtonsToggleOnClicksOnlyWhileThePanelShows()
	{
		PuzzlesControllerScript p = null;
		SpriteRenderer[] r = null;
		EngineHost.Build(() =>
		{
			Scene.MainCamera();
			p = Make("puzzles").AddComponent<PuzzlesControllerScript>();
			p.bigPlant = Make("plant"); p.puzzle_Panel = Make("panel");
			foreach (GameObject g in new[] { p.bigPlant, p.puzzle_Panel }) g.AddComponent<SpriteRenderer>();
			r = Each(8, i => Scene.Add<SpriteRenderer>("button" + (i + 1), i - 4, 2));
			// Each SpriteRenderer's name, button1 to button8, is also the field on p that Set
			// fills.
			for (int i = 0; i < 8; i++) { r[i].gameObject.AddComponent<BoxCollider2D>(); Set(p, r[i].name, r[i].gameObject); }
		});
		// Before ShowPuzzlePanel, a click neither enables the button nor tints it. While the panel
		// shows, a click enables it and tints it 0.3 grey, leaving the others white, and a second
		// click turns it back to white.
		Click(r[2]);
		Assert.False(r[2].enabled);
		Assert.Equal(Color.white, r[2].color);
		p.SendMessage("ShowPuzzlePanel");
		Click(r[2]);
		Assert.True(r[2].enabled && p.puzzle_Panel.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(new Color(.3f, .3f, .3f, 1), r[2].color);
		Assert.Equal(Color.white, r[3].color);
		Click(r[2]);
		Assert.Equal(Color.white, r[2].color);
		// Hiding the panel disables the buttons by the next step.
		p.SendMessage("HidePuzzlePanel");
		EngineHost.Step();
		Assert.False(r[0].enabled);
		NoErrors();
	}

	L15_puzzle p15;
	L15_puzzleKolecko[] w15;
	L15_puzzlePosuvnik s15;
	L15_puzzleShower sh15;
	L15_puzzleController c15;

	/// <summary>
	/// Two wheels at x -2 and 0 and a slider at 2 sit under a panel parked at y 20. The shower zone
	/// at the origin shows the panel, and the cursor's three positions are wheel 1, wheel 2 and the
	/// slider. Wheels start at 1 and each press adds 1, so wantedPositions 3 and 2 take two presses
	/// on wheel 1 and one on wheel 2.
	/// </summary>
	void L15()
	{
		GameObject pz = Make("L15_puzzle", 0, 20);
		p15 = pz.AddComponent<L15_puzzle>();
		p15.wheels = w15 = Each(2, i =>
		{
			GameObject g = Make("wheel", i * 2 - 2, 3, pz.transform);
			g.AddComponent<AudioSource>(); g.AddComponent<BoxCollider2D>();
			L15_puzzleKolecko w = g.AddComponent<L15_puzzleKolecko>();
			w.puzzleController = p15;
			return w;
		});
		p15.kolicky = Each(2, i => Make("kolicek", i, 1, pz.transform).AddComponent<L15_puzzleKolicek>());
		p15.wantedPositions = new[] { 3, 2 };
		GameObject sg = Make("slider", 2, 3, pz.transform);
		sg.AddComponent<AudioSource>(); sg.AddComponent<BoxCollider2D>();
		s15 = sg.AddComponent<L15_puzzlePosuvnik>();
		s15.puzzleController = p15; s15.L15_puzzle = pz; s15.audioClips = new[] { new AudioClip() }; s15.toby = toby;
		s15.objectsToSendMessage = new[] { gate.gameObject }; s15.messagesToSend = new[] { "OpenDoor" }; s15.values = new float[0];
		sh15 = Scene.Zone(Make("shower"), 2, 2).AddComponent<L15_puzzleShower>();
		sh15.puzzle = pz.transform; sh15.toby = toby; sh15.UIControls = new GameObject[0];
		c15 = Make("cursor").AddComponent<L15_puzzleController>();
		c15._GM = ct; c15.puzzle = sh15; c15.whiteHint = Scene.Add<SpriteRenderer>("white").transform;
		c15.buttons = new[] { w15[0].transform, w15[1].transform, sg.transform };
	}

	[Fact]
	public void Level15WheelsTurnedRightWithTheCursorUnlockTheSliderThatOpensTheGate()
	{
		EngineHost.Build(() => { Level(); L15(); });
		EngineHost.Run(1.1f);
		Assert.True(sh15.isPuzzleShowed && p15.transform.localPosition == new Vector3(0, 0, 0) && Frozen);
		Assert.Equal(new[] { 0, 0 }, p15.kolicky.Select(x => x.state));
		// A left tap from position 1 wraps to the slider at position 3, where the hint is scaled
		// to 0.4.
		Tap(KeyCode.LeftArrow);
		Assert.Equal(3, c15.positionNum);
		Assert.Equal(0.4f, c15.whiteHint.localScale.x);
		Tap(KeyCode.E);
		Tap(KeyCode.RightArrow);
		// Two presses on wheel 1 bring it to 3 and set its marker to 1, and one press on wheel 2
		// unlocks the puzzle. The slider then hides the panel within 0.5 s, frees Toby and opens
		// the gate.
		Tap(KeyCode.E, 2);
		Assert.Equal(new[] { 1, 0 }, p15.kolicky.Select(x => x.state));
		Tap(KeyCode.RightArrow);
		Assert.False(p15.unlocked);
		Tap(KeyCode.E);
		Assert.True(p15.unlocked);
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.E);
		EngineHost.Run(0.5f);
		Assert.False(p15.gameObject.activeSelf);
		Assert.True(toby.enabled && TobyAudio.enabled && gate.isDoorOpened);
		NoErrors();
	}

	[Fact]
	public void ClicksReachOnlyTheWheelOrSliderUnderThePressAndASolvedPuzzleLocks()
	{
		EngineHost.Build(() => { Level(); L15(); });
		EngineHost.Step(2);
		AudioSource sa = s15.GetComponent<AudioSource>();
		// A slider click before the wheels match plays nothing. One click on wheel 2 moves it to 2
		// and sets its marker, and a click on the gate reaches neither wheel.
		Click(s15);
		Assert.Empty(sa.played);
		Click(w15[1]);
		Assert.Equal(new[] { 1, 2 }, w15.Select(w => w.position));
		Assert.Equal(new[] { 0, 1 }, p15.kolicky.Select(x => x.state));
		Click(gate);
		Click(w15[0]); Click(w15[0]);
		Assert.True(p15.unlocked);
		// Once unlocked, wheel 1 stays at 3 on further clicks, and two slider clicks play a single
		// clip.
		Click(w15[0]);
		Assert.Equal(3, w15[0].position);
		Click(s15); Click(s15);
		Assert.Single(sa.played);
		EngineHost.Run(0.5f);
		Assert.False(p15.gameObject.activeSelf);
		NoErrors();
	}

	L18_puzzlePanelController pc;
	L18_puzzleKrystalController kc;
	L18_elevatorController el;
	L18_puzzleController c18;
	GameObject[] b18;
	SpriteRenderer Confirm { get { return b18[5].GetComponent<SpriteRenderer>(); } }

	/// <summary>
	/// Fifteen symbols, znak01 to znak15, in three columns of five: column i / 5 sits at x -2, 0 or
	/// 2, with rows at y 2.3, 1.15, 0, -1.15 and -2.3. So znak06 starts at the top of the middle
	/// column and znak10 at its bottom. Below them are the wrap zone at y -3.45 and six controls at
	/// y -4.3: two dials, three push triggers and the confirm button button3.
	/// </summary>
	void L18()
	{
		GameObject pz = Make("columns", 0, 20);
		pc = pz.AddComponent<L18_puzzlePanelController>();
		pc.button01 = Make("dial1", 0, 0, pz.transform).transform; pc.button02 = Make("dial2", 0, 0, pz.transform).transform;
		for (int i = 0; i < 15; i++)
		{
			GameObject z = Make("znak" + (i + 1).ToString("D2"), i / 5 * 2 - 2, 2.3f - i % 5 * 1.15f, pz.transform);
			z.tag = "puzzleButton";
			z.AddComponent<BoxCollider2D>().size = new Vector2(.5f, .5f);
			Set(pc, z.name, z.transform);
		}
		Scene.Zone(Make("wrap", 0, -3.45f, pz.transform), 6, .5f).AddComponent<L18_puzzleMoveTrigger>().puzzleController = pc;
		kc = Make("krystal").AddComponent<L18_puzzleKrystalController>();
		kc.crystal = Make("crystal", 8.8f, -.09f).transform;
		el = Make("elevator").AddComponent<L18_elevatorController>();
		el.floor = Make("floor", 0, 0, el.transform).transform; el.playerController = toby;
		sh = Scene.Zone(Make("show"), 2, 2).AddComponent<L18_puzzleShowController>();
		// The show controller moves the panel between posA at y 20 and posB at y 6.
		sh.puzzle = pz.transform; sh.posA = Make("posA", 0, 20).transform; sh.posB = Make("posB", 0, 6).transform; sh.PuzzlePanel = pc; sh.toby = toby;
		b18 = new[] { "button01", "button02", "PushTrigger1", "PushTrigger2", "PushTrigger3", "button3" }.Select((n, i) =>
		{
			GameObject g = Make(n, i * 1.2f - 3, -4.3f, pz.transform);
			g.AddComponent<AudioSource>(); g.AddComponent<BoxCollider2D>();
			return g;
		}).ToArray();
		foreach (GameObject g in b18.Take(2)) { L18_buttons0102Controller b = g.AddComponent<L18_buttons0102Controller>(); b.puzzleController = pc; b.crystal = kc; }
		foreach (GameObject g in b18.Skip(2).Take(3)) g.AddComponent<L18_puzzlePushTrigger>().puzzleController = pc;
		b18[5].AddComponent<SpriteRenderer>();
		L18_button3Controller b3 = b18[5].AddComponent<L18_button3Controller>();
		b3.puzzleController = pc; b3.puzzleShowController = sh; b3.elevatorController = el;
		b3.trueColor = Green; b3.falseColor = Red; b3.origColor = Color.white;
		c18 = Make("cursor").AddComponent<L18_puzzleController>();
		c18._GM = ct; c18.puzzle = sh; c18.whiteHint = Scene.Add<SpriteRenderer>("white").transform;
		c18.buttons = b18.Select(g => g.transform).ToArray();
	}

	[Fact]
	public void Level18ColumnsSetToA1B2C5WithTheCursorRunTheElevator()
	{
		EngineHost.Build(() => { Level(); L18(); });
		EngineHost.Run(1.1f);
		Assert.True(sh.isPuzzleVisible && pc.transform.localPosition.y == 6 && Frozen);
		// E on dial 1, then a right tap and E on dial 2, leave both dials at 2.
		Tap(KeyCode.E);
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.E);
		Assert.Equal(new[] { 2, 2 }, new[] { pc.positionButton01, pc.positionButton02 });
		// One press on the middle push trigger, then four presses on the third 20 frames apart,
		// complete the combination, and the confirm button turns green.
		To(() => c18.positionNum, 4);
		Tap(KeyCode.E);
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.E, 4, 20);
		Assert.True(pc.isCombinationOK);
		Tap(KeyCode.RightArrow);
		Tap(KeyCode.E);
		Assert.Equal(Green, Confirm.color);
		// Within 2 s the panel hides and the elevator moves with Toby disabled. 2 s later the
		// floor is at -2, the panel is back at 20, and the crystal has moved to (9.3, -0.09) and
		// turned to 345 degrees.
		EngineHost.Run(2);
		Assert.False(sh.isPuzzleVisible);
		Assert.True(el.isElevatorMoving && !toby.enabled);
		EngineHost.Run(2);
		Assert.True(el.floor.localPosition.y == -2 && pc.transform.localPosition.y == 20);
		Assert.True(kc.crystal.localPosition == new Vector3(9.3f, -.09f, 0));
		Assert.Equal(345, kc.crystal.localEulerAngles.z, 2);
		NoErrors();
	}

	[Fact]
	public void Level18ConfirmRefusesAWrongSetColumnsWrapAndPushesWaitAndASolvedPanelStaysShut()
	{
		EngineHost.Build(() => { Level(); L18(); });
		EngineHost.Run(0.6f);
		// A wrong confirm turns the button red, and it is back to white within 0.5 s.
		Click(b18[5]);
		Assert.Equal(Red, Confirm.color);
		EngineHost.Run(0.5f);
		Assert.Equal(Color.white, Confirm.color);
		// Two quick clicks on the middle trigger count once, leaving positionB at 2. 0.3 s later
		// znak06 has dropped one row to 1.15, and znak10, pushed below the bottom row, has wrapped
		// to the top at 2.3.
		Click(b18[3]); Click(b18[3]);
		Assert.Equal(2, pc.positionB);
		EngineHost.Run(0.3f);
		Assert.Equal(2.3f, pc.znak10.localPosition.y, 3);
		Assert.Equal(1.15f, pc.znak06.localPosition.y, 3);
		// Four clicks on the third trigger, each 0.4 s apart, complete the combination without the
		// dials being touched.
		for (int i = 0; i < 4; i++) { Click(b18[4]); EngineHost.Run(0.4f); }
		Assert.True(pc.isCombinationOK);
		Click(b18[5]);
		EngineHost.Run(1.1f);
		// Confirming hides the panel and gives Toby back, but the elevator is expected not to
		// move, and leaving and re-entering the zone does not show the solved panel again.
		Assert.True(!sh.isPuzzleVisible && toby.enabled);
		Walk(-10); Walk(0);
		Assert.False(sh.isPuzzleVisible);
		Assert.False(el.isElevatorMoving);
		NoErrors();
	}
}
