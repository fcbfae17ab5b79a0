using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class ThingsToUseTests : EngineTest
{
	static readonly Color G = new Color(0, 1, 0), R = new Color(1, 0, 0);

	static GameObject M(string n, float x = 0, float y = 0, GameObject p = null) { return Scene.Make(n, x, y, p == null ? null : p.transform); }
	static T A<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }
	static SpriteRenderer S() { return A<SpriteRenderer>(M("s")); }
	// A trigger zone at x with an AudioSource and the script.
	static T Z<T>(float x) where T : Component { GameObject g = Scene.Zone(M(typeof(T).Name, x)); A<AudioSource>(g); return A<T>(g); }
	// Counts the "MoveUp" messages it gets: each raises it 2.1.
	static L04_doorMoveUp Up() { return A<L04_doorMoveUp>(M("up")); }
	static int N(L04_doorMoveUp u) { return Mathf.RoundToInt(u.transform.position.y / 2.1f); }
	static Transform Tr(Object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }
	static float Ang(Object o) { return Tr(o).eulerAngles.z; }
	static float Y(Object o) { return Tr(o).position.y; }
	static void Use() { EngineHost.PressButton("USE"); EngineHost.Step(); }

	// A Door2Controller finding its children door, posA (0, 0) and posB (0, 2).
	static Door2Controller Door(float x = 5)
	{
		GameObject g = M("door2", x);
		M("door", 0, 0, g); M("posA", 0, 0, g); M("posB", 0, 2, g);
		A<AudioSource>(g);
		Door2Controller d = A<Door2Controller>(g);
		d.particles = new ParticleSystem[0];
		d.moveSpeed = 4;
		return d;
	}

	static L00_paka Lever(L04_doorMoveUp u, float x = 0)
	{
		L00_paka k = Z<L00_paka>(x);
		k.paka_paka = M("h", 0, 0, k.gameObject);
		k.isPakaActive = true;
		k.objectToControl = new[] { u.gameObject };
		k.messageToSend = new[] { "MoveUp" };
		return k;
	}

	static SpriteRenderer Lamp(L00_paka k)
	{
		SpriteRenderer r = S();
		L04_pakaLight l = A<L04_pakaLight>(r.gameObject);
		l.paka = k; l.colorOn = G; l.colorOff = R;
		return r;
	}

	[Fact]
	public void Job12_UseInReachOfALeverTurnsItsHandleAndSendsEachMessage()
	{
		L00_paka k = null; Door2Controller d = null; L04_doorMoveUp u = null; SpriteRenderer lamp = null; Animator sk = null;
		EngineHost.Build(() =>
		{
			sk = Scene.Level(-2).skeleton.GetComponent<Animator>();
			k = Lever(u = Up(), 1);
			d = Door();
			k.objectToControl = new[] { d.gameObject, null, u.gameObject };
			k.messageToSend = new[] { "OpenClose", "", "MoveUp" };
			lamp = Lamp(k);
		});
		Scene.Hold(KeyCode.RightArrow, 120);
		EngineHost.Step(60);
		Assert.Equal(330, Ang(k.paka_paka), 0);
		Assert.Equal(0, N(u));
		Scene.Tap(KeyCode.E, 60);
		Assert.Equal(60, Ang(k.paka_paka), 0);
		Assert.True(k.GetComponent<AudioSource>().isPlaying);
		Assert.True(d.isDoorOpened);
		Assert.Equal(2, d.door.localPosition.y, 3);
		Assert.Equal(1, N(u));
		Assert.Equal(G, lamp.color);
		Assert.False(sk.GetBool("emptyUse"));
		Scene.Tap(KeyCode.E, 60);
		Assert.Equal(330, Ang(k.paka_paka), 0);
		Assert.Equal(0, d.door.localPosition.y, 3);
		Assert.Equal(2, N(u));
		NoErrors();
	}

	[Fact]
	public void Job12_LeverKeepsItsOneUseCartAndActiveRulesAndTogglesOnceAFrame()
	{
		L00_paka one = null, cart = null, off = null; L16_cartController c = null; SpriteRenderer lamp = null;
		L04_doorMoveUp u1 = null, u2 = null, u3 = null;
		EngineHost.Build(() =>
		{
			Scene.Level();
			one = Lever(u1 = Up()); one.isPakaForOneUse = true;
			cart = Lever(u2 = Up()); cart.isPakaInactiveInCart = true;
			EngineHost.Prefab("cart", g => cart.cartController = c = A<L16_cartController>(g));
			c.isPlayerInCart = true;
			off = Lever(u3 = Up()); off.isPakaActive = false;
			lamp = Lamp(off);
		});
		EngineHost.Step(5);
		Scene.Tap(KeyCode.E, 5);
		Assert.Equal(new[] { 1, 0, 0 }, new[] { N(u1), N(u2), N(u3) });
		Assert.Equal(R, lamp.color);
		Scene.Tap(KeyCode.E, 5);
		Assert.Equal(1, N(u1));
		c.isPlayerInCart = false;
		off.SendMessage("SetPakaActive");
		CrossPlatformInputManager.SetButtonDown("USE");
		Scene.Tap(KeyCode.E, 5);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { N(u1), N(u2), N(u3) });
		Assert.Equal(G, lamp.color);
		off.GetComponent<BoxCollider2D>().enabled = false;
		off.SendMessage("SetPakaInActive");
		Assert.True(off.GetComponent<BoxCollider2D>().enabled);
		Scene.Tap(KeyCode.E, 5);
		Assert.Equal(new[] { 1, 2, 1 }, new[] { N(u1), N(u2), N(u3) });
		NoErrors();
	}

	static T Pk<T>(L04_doorMoveUp u) where T : Component
	{
		T k = Z<T>(0);
		dynamic d = k;
		d.paka_paka = M("h", 0, 0, k.gameObject);
		d.paka_svetlo = M("l");
		d.paka_svetloPosA = M("A");
		d.paka_svetloPosB = M("B", 0, 1);
		d.objectToControl = u.gameObject;
		d.messageToSend = "MoveUp";
		d.isPakaActive = true;
		d.pakaSpeed = 25f;
		return k;
	}

	[Fact]
	public void Job12_OtherLeversSwitchOnUseWithTheirOwnRules()
	{
		_GAME_SETTINGS.touchControll = false;
		L04_paka a = null; L04_cerpadloPaka b = null; paka03Controller c = null; paka04Controller d = null;
		L04_doorMoveUp ua = null, ub = null, uc = null, ud = null; SpriteRenderer la = null, lb = null;
		EngineHost.Build(() =>
		{
			Scene.Level();
			a = Pk<L04_paka>(ua = Up()); a.isPakaActive = false;
			la = S();
			L04_panelOnOff_light p = A<L04_panelOnOff_light>(la.gameObject);
			p.paka = a.gameObject; p.color1 = G; p.color2 = R;
			b = Z<L04_cerpadloPaka>(0); A<Animator>(b.gameObject);
			b.paka_paka = M("h", 0, 0, b.gameObject); b.paka_svetlo = (lb = S()).gameObject; b.svetloOn = G; b.svetloOff = R;
			b.waterParticles = A<ParticleSystem>(M("w"));
			b.objectToControl = (ub = Up()).gameObject; b.messageToSend = "MoveUp"; b.isPakaActive = true; b.pakaSpeed = 25;
			c = Pk<paka03Controller>(uc = Up()); c.isPakaForOneUse = true;
			d = Pk<paka04Controller>(ud = Up());
		});
		EngineHost.Step(5);
		Use();
		EngineHost.Step(30);
		Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { N(ua), N(ub), N(uc), N(ud) });
		Assert.Equal(R, la.color);
		Assert.Equal(G, lb.color);
		Assert.True(b.GetComponent<Animator>().GetBool("run"));
		Assert.False(b.waterParticles.isPlaying);
		Assert.Equal(80, Ang(b.paka_paka), 1);
		Assert.Equal(325, Ang(c.paka_paka), 1);
		Assert.Equal(325, Ang(d.paka_paka), 1);
		Assert.Equal(1, Y(d.paka_svetlo), 3);
		Use();
		a.SendMessage("SetPakaActive");
		EngineHost.Step(50);
		Assert.Equal(new[] { 0, 2, 1, 1 }, new[] { N(ua), N(ub), N(uc), N(ud) });
		Assert.Equal(G, la.color);
		Assert.True(b.waterParticles.isPlaying);
		Assert.Equal(0, Ang(d.paka_paka), 1);
		Assert.Equal(0, Y(d.paka_svetlo), 3);
		Assert.Equal(40, Ang(a.paka_paka), 1);
		Use();
		EngineHost.Step(30);
		Assert.Equal(new[] { 1, 3, 1, 2 }, new[] { N(ua), N(ub), N(uc), N(ud) });
		Assert.Equal(0, Ang(a.paka_paka), 1);
		Assert.Equal(1, Y(a.paka_svetlo), 3);
		NoErrors();
	}

	static T Btn<T>(float x) where T : Component
	{
		T b = Z<T>(x);
		dynamic d = b;
		d.buttonShadow = S().gameObject;
		return b;
	}

	static bool On(GameObject g) { return g.GetComponent<SpriteRenderer>().enabled; }

	[Fact]
	public void Job13_ButtonDownInReachMovesThePlatformAndRunsTheLift()
	{
		_GAME_SETTINGS.touchControll = false;
		button_moveObject02 b = null; button_moveObject03 f = null; Elevator e = null;
		EngineHost.Build(() =>
		{
			PlayerControllerTouchLayer t = Scene.Level(-2);
			b = Btn<button_moveObject02>(1);
			b.controledObject2 = M("p"); b.positionA = M("A"); b.positionB = M("B", 0, 3); b.speed = 10;
			f = Btn<button_moveObject03>(6);
			f.controledOBJ = M("q"); f.positionA = M("A"); f.positionB = M("B", 0, 3); f.speed = 10;
			A<BoxCollider2D>(M("box", 6));
			e = Btn<Elevator>(1);
			e._GM = t._GM; e.hintArrow = S().gameObject; e.hintTouch = S().gameObject;
			A<Animation>(e.elevator = M("lift"));
		});
		Scene.Hold(KeyCode.RightArrow, 120);
		Assert.False(On(e.buttonShadow));
		Assert.True(On(e.hintArrow));
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step(40);
		Assert.Equal(3, Y(b.controledObject2), 3);
		Assert.False(On(b.buttonShadow));
		Assert.Equal(0, Y(f.controledOBJ), 3);
		Assert.Equal("Up", e.elevator.GetComponent<Animation>().played);
		Assert.True(On(e.buttonShadow));
		Assert.False(On(e.hintArrow));
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step(40);
		Assert.Equal(0, Y(b.controledObject2), 3);
		Assert.True(On(b.buttonShadow));
		NoErrors();
	}

	static L04_elevatorController Cycler()
	{
		L04_elevatorController c = A<L04_elevatorController>(M("c"));
		c.controlledObjectPositions = new[] { M("0"), M("1", 0, 1), M("2", 0, 2) };
		c.speed = 50;
		return c;
	}

	[Fact]
	public void Job13_TouchControlsLeaveOnlyTheirOwnPathsAndAnyColliderArmsSomeButtons()
	{
		button_moveObject01 o = null; button_moveObject02 b = null; Elevator e = null; elevatorController02 s = null; L04_elevatorController c = null;
		EngineHost.Build(() =>
		{
			GameObject gm = Scene.GM();
			Scene.MainCamera();
			A<BoxCollider2D>(M("box"));
			o = Btn<button_moveObject01>(0);
			o.controledObject = M("p"); o.positionA = M("A"); o.positionB = M("B", 0, 3); o.speed = 50;
			b = Btn<button_moveObject02>(0);
			b.controledObject2 = M("q"); b.positionA = M("A"); b.positionB = M("B", 0, 3); b.speed = 50;
			e = Btn<Elevator>(0);
			e._GM = gm; e.hintArrow = S().gameObject; e.hintTouch = S().gameObject; e.delay = 1;
			A<Animation>(e.elevator = M("lift"));
			s = Btn<elevatorController02>(0);
			s._GM = gm; s.hintArrow = S().gameObject; s.hintTouch = S().gameObject;
			s.controlledObject = (c = Cycler()).gameObject;
		});
		EngineHost.Step(2);
		Assert.False(On(o.buttonShadow));
		Assert.True(On(e.hintTouch));
		Assert.True(On(s.hintTouch));
		EngineHost.PressButton("ButtonDown");
		Scene.Tap(KeyCode.E, 2);
		Assert.Equal(3, Y(o.controledObject), 3);
		Assert.Equal(0, Y(b.controledObject2), 3);
		Assert.Null(e.elevator.GetComponent<Animation>().played);
		Assert.Equal(1, Y(c), 3);
		e.SendMessage("OnLeftClick");
		Assert.Equal("Up", e.elevator.GetComponent<Animation>().played);
		Assert.True(On(e.buttonShadow));
		Assert.False(On(e.hintTouch));
		EngineHost.Run(1.1f);
		Assert.False(On(e.buttonShadow));
		e.SendMessage("OnLeftClick");
		Assert.True(On(e.buttonShadow));
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step(2);
		Assert.Equal(0, Y(o.controledObject), 3);
		Assert.Equal(2, Y(c), 3);
		NoErrors();
	}

	[Fact]
	public void Job14_UseAtTheLiftButtonRaisesTheLiftThatComesBackAfterItsDelay()
	{
		L01_elevatorControll l = null;
		EngineHost.Build(() =>
		{
			PlayerControllerTouchLayer t = Scene.Level();
			elevatorController02 s = Btn<elevatorController02>(0);
			s._GM = t._GM; s.hintArrow = S().gameObject; s.hintTouch = S().gameObject;
			l = A<L01_elevatorControll>(M("lift", 5));
			l.posA = M("A", 5); l.posB = M("B", 5, 3); l.speed = 10; l.delay = 2;
			s.controlledObject = l.gameObject;
		});
		EngineHost.Step(5);
		Scene.Tap(KeyCode.E, 50);
		Assert.Equal(3, Y(l), 2);
		EngineHost.Run(2);
		Assert.Equal(0, Y(l), 2);
		Scene.Tap(KeyCode.E, 30);
		Assert.Equal(3, Y(l), 2);
		Scene.Tap(KeyCode.E, 30);
		Assert.Equal(0, Y(l), 2);
		NoErrors();
	}

	[Fact]
	public void Job14_LiftsCycleToggleAndStopWhereCoded()
	{
		L04_elevatorController c = null; L12_elevatorLerp lp = null; L12_nextLevElevator n = null; L20_elevatorController t = null;
		L18_elevatorController f = null; PlayerControllerTouchLayer p = null; Door2Controller d = null;
		EngineHost.Build(() =>
		{
			p = Scene.Level();
			c = Cycler(); c.startPositon = 1;
			lp = A<L12_elevatorLerp>(M("lp")); A<AudioSource>(lp.gameObject);
			lp.elevator1 = M("e1", 1); lp.elevator2 = M("e2", 2);
			lp.posA = M("a"); lp.posB = M("b", 5, 4); lp.posC = M("c", 5, 8); lp.speed = 50;
			n = A<L12_nextLevElevator>(M("n")); n.minY = -1; n.speed = 5;
			t = A<L20_elevatorController>(M("t"));
			t.posA = M("a", 0, 1).transform; t.posB = M("b", 0, 2).transform; t.posC = M("c", 0, 3).transform; t.moveSpeed = 500;
			f = A<L18_elevatorController>(M("f", 0, 9));
			f.floor = M("fl", 0, 0, f.gameObject).transform; f.playerController = p; f.moveSpeed = 2;
			d = Door();
			L21_elevatorStarter st = A<L21_elevatorStarter>(M("s"));
			st.door02 = d; st.delay = 3;
		});
		EngineHost.Step();
		Assert.Equal(1, Y(c), 3);
		Assert.Equal(1, Y(t), 3);
		c.SendMessage("Switch"); EngineHost.Step();
		Assert.Equal(2, Y(c), 3);
		c.SendMessage("Switch"); EngineHost.Step();
		Assert.Equal(0, Y(c), 3);

		lp.SendMessage("ChangeTargetPos"); EngineHost.Step();
		Assert.Equal(4, Y(lp.elevator1), 3);
		Assert.Equal(4, Y(lp.elevator2), 3);
		Assert.Equal(2, lp.elevator2.transform.position.x, 3);
		EngineHost.Step(30);
		Assert.Equal(8, Y(lp.elevator2), 3);
		Assert.True(lp.GetComponent<AudioSource>().isPlaying);
		lp.SendMessage("ChangeTargetPos"); EngineHost.Step(30);
		Assert.Equal(0, Y(lp.elevator1) + Y(lp.elevator2), 3);

		n.SendMessage("MoveDown"); EngineHost.Run(1);
		Assert.InRange(Y(n), -1.11f, -1f);

		t.RunElevator(); EngineHost.Step();
		Assert.Equal(2, Y(t), 3);
		t.trigger = true; EngineHost.Step();
		Assert.Equal(3, Y(t), 3);
		t.RunElevator(); EngineHost.Step();
		Assert.Equal(1, Y(t), 3);

		Assert.False(d.isDoorOpened);
		f.SendMessage("MoveElevator");
		Assert.False(p.enabled);
		EngineHost.Run(0.5f);
		Assert.Equal(8, Y(f.floor), 3);
		EngineHost.Run(0.6f);
		Assert.Equal(7, Y(f.floor), 3);
		Assert.True(d.isDoorOpened);
		NoErrors();
	}

	[Fact]
	public void Job15_TobyWalkingInClosesTheBridgeOnceAndPushesTheWallDown()
	{
		Door2Controller d = null; GameObject sq = null; Animator wa = null;
		EngineHost.Build(() =>
		{
			PlayerControllerTouchLayer t = Scene.Level(-2);
			L11_bridgeCloser b = A<L11_bridgeCloser>(Scene.Zone(M("closer")));
			b.bridge = (d = Door(8)).gameObject; b.message = "OpenClose";
			L01_brokenableWall w = Z<L01_brokenableWall>(2);
			wa = A<Animator>(w.gameObject);
			w.tobySkeleton = t.skeleton.GetComponent<Animator>(); w.square = sq = M("sq", 2);
		});
		Scene.Hold(KeyCode.RightArrow, 175);
		Assert.True(d.isDoorOpened);
		Assert.True(wa.GetBool("isBreaking"));
		Assert.True(sq.activeSelf);
		wa.stateName = "L01_brokeableWall_break";
		Scene.Hold(KeyCode.LeftArrow, 100);
		Assert.False(wa.GetBool("isBreaking"));
		Assert.False(sq.activeSelf);
		Assert.True(d.isDoorOpened);
		NoErrors();
	}

	[Fact]
	public void Job15_DoorsReverseOpenCloseAndWaitAsCoded()
	{
		Door2Controller d = null, m = null; L06_CeilingDoor cd = null; Camera cam = null;
		EngineHost.Build(() =>
		{
			cam = Scene.MainCamera();
			d = Door(0);
			d.particles = new[] { A<ParticleSystem>(M("dust")) };
			d.camShake = true; d.camShakeStrength = 0.5f; d.camShakeDrag = 0.1f;
			A<DoorMoveAudio>(d.gameObject);
			m = Door(3); m.lerpMove = true;
			cd = A<L06_CeilingDoor>(M("ceiling")); A<Animator>(cd.gameObject);
			cd.miniPuzzle = m;
		});
		EngineHost.Step();
		d.SendMessage("OpenClose"); EngineHost.Step(10);
		Assert.Equal(0.8f, d.door.localPosition.y, 3);
		Assert.True(d.isDoorOpened);
		Assert.True(d.particles[0].isPlaying);
		Assert.True(d.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(-70, cam.transform.position.z);
		d.SendMessage("OpenClose"); EngineHost.Step(5);
		Assert.Equal(0.4f, d.door.localPosition.y, 3);
		Assert.False(d.isDoorOpened);
		d.trigger = true; EngineHost.Step(50);
		Assert.Equal(2, d.door.localPosition.y, 3);
		d.SendMessage("OpenDoor"); EngineHost.Step(5);
		Assert.Equal(2, d.door.localPosition.y, 3);
		d.SendMessage("CloseDoor"); EngineHost.Step(30);
		Assert.Equal(0, d.door.localPosition.y, 3);

		d.SendMessage("PlaySound");
		cd.SendMessage("OpenDoor");
		Assert.True(cd.GetComponent<Animator>().GetBool("open"));
		EngineHost.Run(1.9f);
		Assert.False(m.isDoorOpened);
		EngineHost.Run(0.2f);
		Assert.True(m.isDoorOpened);
		Assert.InRange(m.door.localPosition.y, 0.01f, 1);
		EngineHost.Run(3);
		Assert.Equal(2, m.door.localPosition.y, 2);
		Assert.True(d.GetComponent<AudioSource>().isPlaying);
		EngineHost.Run(9);
		Assert.False(d.GetComponent<AudioSource>().isPlaying);
		NoErrors();
	}

	[Fact]
	public void Job15_GatesAndWallsMoveOnTheirMessagesAndTheStillGateIsSilent()
	{
		L15_slowGateController g = null; L04_gateOpen o = null; L03_wallDown w = null; BoxCollider2D inv = null;
		AudioClip clip = new AudioClip();
		EngineHost.Build(() =>
		{
			GameObject go = M("gate", 0, -3);
			A<AudioSource>(go);
			g = A<L15_slowGateController>(go);
			g.gatePosA = M("A", 0, -3).transform; g.gatePosB = M("B", 0, -1).transform;
			g.gateSpeedUp = 2; g.gateSpeedDown = 1;
			o = A<L04_gateOpen>(M("gate2")); A<AudioSource>(o.gameObject);
			o.angleB = 90; o.speed = 90; o.L10_bridge = clip;
			w = A<L03_wallDown>(M("wd"));
			w.wall = M("wall", 0, 5); w.PosA = M("A", 0, 4); w.PosB = M("B"); w.speed = 50;
			inv = A<BoxCollider2D>(M("inv")); A<L01_invisibleWall>(inv.gameObject);
			inv.enabled = false;
		});
		EngineHost.Step(3);
		AudioSource a = g.GetComponent<AudioSource>();
		Assert.Equal(0, a.volume);
		g.SendMessage("GateOpen"); EngineHost.Step(10);
		Assert.Equal(0.7f, a.volume);
		Assert.Equal(1.1f, a.pitch);
		Assert.Equal(-2.6f, Y(g), 3);
		EngineHost.Step(40);
		Assert.Equal(-1, Y(g), 3);
		EngineHost.Step(25);
		Assert.Equal(-1.5f, Y(g), 3);
		g.SendMessage("GateClose"); EngineHost.Step(25);
		Assert.Equal(-2, Y(g), 3);
		Assert.Equal(0.9f, a.pitch);
		EngineHost.Run(1.5f);
		Assert.Equal(0, a.volume);
		Assert.Equal(-3, Y(g), 3);

		Assert.Equal(0, o.transform.localEulerAngles.z, 3);
		o.SendMessage("OpenGate"); EngineHost.Step(60);
		Assert.Equal(90, o.transform.localEulerAngles.z, 2);
		Assert.True(o.isGateOpen);
		Assert.Equal(new[] { clip }, o.GetComponent<AudioSource>().played);
		o.SendMessage("OpenGate"); EngineHost.Step(25);
		Assert.Equal(45, o.transform.localEulerAngles.z, 2);

		Assert.Equal(4, Y(w.wall), 3);
		w.SendMessage("MoveDown"); EngineHost.Step();
		Assert.Equal(0, Y(w.wall), 3);
		inv.SendMessage("TurnWallOn");
		Assert.True(inv.enabled);
		NoErrors();
	}

	static MainAudioPlayer Mixer()
	{
		MainAudioPlayer a = A<MainAudioPlayer>(M("_MainAudioPlayer"));
		A<AudioSource>(a.gameObject);
		a.audioClips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		return a;
	}

	static bool Played(MainAudioPlayer a, int i) { return a.GetComponent<AudioSource>().played.Contains(a.audioClips[i]); }

	[Fact]
	public void Job16_TobyWalkingOverBreakingPlatformsCollapsesThem()
	{
		MainAudioPlayer mx = null; Animator pa = null; BoxCollider2D pl = null; CollapsiblePartController cp = null;
		EngineHost.Build(() =>
		{
			Scene.Level(-2);
			mx = Mixer();
			oneWaycolider ow = A<oneWaycolider>(Scene.Zone(M("oneway", -2)));
			ow.platform = pl = A<BoxCollider2D>(M("pl", -2, 1));
			L04_stepOnChecker so = A<L04_stepOnChecker>(Scene.Zone(M("step", 1)));
			so.platformParent = M("pp"); pa = A<Animator>(so.platformParent);
			cp = A<CollapsiblePartController>(Scene.Zone(M("part", 3)));
			A<Rigidbody2D>(cp.gameObject).isKinematic = true;
		});
		EngineHost.Step(3);
		Assert.False(pl.enabled);
		Scene.Hold(KeyCode.RightArrow, 150);
		Assert.True(pl.enabled);
		Assert.True(Played(mx, 2));
		Assert.True(pa.GetBool("collapse"));
		Assert.False(cp.shake);
		Scene.Hold(KeyCode.RightArrow, 60);
		Assert.True(cp.shake);
		Assert.InRange(cp.transform.position.x, 2.5f, 3.5f);
		EngineHost.Run(1);
		Assert.True(cp.fall);
		Assert.False(cp.GetComponent<Rigidbody2D>().isKinematic);
		NoErrors();
	}

	static void Hit(GameObject g, float vx, float vy)
	{
		g.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
		g.transform.position = new Vector3(0, 0, 0); EngineHost.Step();
		g.transform.position = new Vector3(0, 9, 0); EngineHost.Step();
	}

	static GameObject Body(string n)
	{
		GameObject g = M(n, 0, 9);
		A<BoxCollider2D>(g);
		A<Rigidbody2D>(g).isKinematic = true;
		return g;
	}

	[Fact]
	public void Job16_PlatformsBreakOnHardHitsAndCollapseAfterTheirDelay()
	{
		MainAudioPlayer mx = null; BrokenPlatfJumpForceChecker bp = null; GameObject t = null, ram = null, c1 = null;
		Rigidbody2D piece = null; L04_doorMoveUp u = null; L04_stepOnChecker so = null; Camera cam = null;
		EngineHost.Build(() =>
		{
			cam = Scene.MainCamera();
			mx = Mixer();
			t = Body("toby"); ram = Body("beranidlo");
			bp = A<BrokenPlatfJumpForceChecker>(Scene.Zone(M("broken")));
			bp.platformPieces = new[] { (piece = A<Rigidbody2D>(M("piece"))).gameObject };
			piece.isKinematic = true;
			bp.objects = new[] { (u = Up()).gameObject }; bp.messages = new[] { "MoveUp" };
			bp.playHitParticle = true;
			bp.dustParticlePF = EngineHost.Prefab("dust", g => { });
			bp.particlePosition = bp.transform;
			bp.invisibleCircle1 = c1 = M("c1");
			so = A<L04_stepOnChecker>(Scene.Zone(M("step", 0, 20)));
			so.platformParent = M("pp"); A<Animator>(so.platformParent);
			so.delay = 0.5f; so.camShake = true; so.camShakeStrength = 0.5f;
		});
		Hit(t, 0, -3);
		Hit(ram, -1, 0);
		Assert.Equal(3, bp.platformHealth);
		Hit(t, 0, -4);
		Assert.Equal(2, bp.platformHealth);
		Assert.True(Played(mx, 1));
		Assert.NotNull(GameObject.Find("dust(Clone)"));
		Hit(ram, 1, 0);
		Assert.Equal(1, bp.platformHealth);
		Assert.False(Played(mx, 0));
		Hit(t, 0, -4);
		Assert.True(Played(mx, 0));
		Assert.Equal(1, N(u));
		Assert.False(piece.isKinematic);
		Assert.Equal(12, piece.gameObject.layer);
		EngineHost.Run(0.8f);
		Assert.True(c1.activeSelf && bp != null);
		EngineHost.Run(0.2f);
		Assert.False(c1.activeSelf);
		Assert.True(bp == null);

		Animator pa = so.platformParent.GetComponent<Animator>();
		t.transform.position = new Vector3(0, 20, 0);
		EngineHost.Run(0.4f);
		Assert.False(pa.GetBool("collapse"));
		Assert.False(Played(mx, 2));
		EngineHost.Run(0.2f);
		Assert.True(pa.GetBool("collapse"));
		Assert.True(Played(mx, 2));
		Assert.Equal(-70, cam.transform.position.z);
		pa.ResetTrigger("collapse");
		t.transform.position = new Vector3(0, 9, 0); EngineHost.Step();
		t.transform.position = new Vector3(0, 20, 0); EngineHost.Run(1);
		Assert.False(pa.GetBool("collapse"));
		t.transform.position = new Vector3(0, 9, 0); EngineHost.Run(1.5f);
		t.transform.position = new Vector3(0, 20, 0); EngineHost.Run(0.6f);
		Assert.True(pa.GetBool("collapse"));
		NoErrors();
	}

	[Fact]
	public void Job16_PlatformsMoveTurnAndDropOnTheirMessages()
	{
		A_B_Mover ab = null; L04_movePlatforms mp = null; L09_LockPlatforms lk = null; L05_stropMoving st = null;
		Rigidbody2D pl = null; L18_017_houpackaController h = null; L18_otocneKoloController k = null; AudioClip clip = new AudioClip();
		EngineHost.Build(() =>
		{
			ab = A<A_B_Mover>(M("ab")); A<AudioSource>(ab.gameObject);
			ab.posA = M("A").transform; ab.posB = M("B", 0, 1).transform; ab.moveSpeed = 2; ab.autostart = true;
			mp = A<L04_movePlatforms>(M("mp")); mp.posA = M("A"); mp.posB = M("B", 0, 1); mp.speed = 50;
			lk = A<L09_LockPlatforms>(M("lk")); lk.posAObject = M("A"); lk.posBObject = M("B", 0, 1); lk.speed = 50;
			st = A<L05_stropMoving>(M("st", 0, 3)); A<AudioSource>(st.gameObject);
			st.posA = M("A", 0, 2); st.posB = M("B", 0, 1); st.speed = 50; st.audioClips = new[] { clip, null };
			A<L17_houpackaPlosina>((pl = A<Rigidbody2D>(M("pl"))).gameObject); pl.isKinematic = true;
			h = A<L18_017_houpackaController>(M("h")); A<AudioSource>(h.gameObject); h.rotateSpeed = 750;
			k = A<L18_otocneKoloController>(M("k")); k.rotateSpeed = 4500;
		});
		EngineHost.Step(2);
		AudioSource ha = h.GetComponent<AudioSource>(), aa = ab.GetComponent<AudioSource>();
		Assert.Equal(2, Y(st), 3);
		Assert.Equal(15, Ang(h), 2);
		Assert.Equal(0, ha.volume);
		mp.SendMessage("switchPositions"); lk.SendMessage("MoveObject"); st.SendMessage("ChangeTarget");
		pl.SendMessage("ReleasePlosina"); h.SendMessage("MoveHoupacka"); k.SendMessage("RotateWheel");
		EngineHost.Step();
		Assert.Equal(1, ha.volume);
		EngineHost.Step();
		Assert.Equal(3, Y(mp) + Y(lk) + Y(st), 3);
		Assert.Equal(new[] { clip }, st.GetComponent<AudioSource>().played);
		Assert.Equal(352, Ang(h), 2);
		Assert.Equal(90, Ang(k), 2);
		Assert.True(pl.isKinematic);
		Assert.Equal(0, aa.volume);
		EngineHost.Run(0.3f);
		Assert.False(pl.isKinematic);
		EngineHost.Run(0.5f);
		Assert.Equal(1, aa.volume);
		EngineHost.Run(0.3f);
		Assert.Equal(1, Y(ab), 3);
		Assert.Equal(0, aa.volume);
		ab.trigger = true;
		mp.SendMessage("switchPositions"); lk.SendMessage("MoveObject");
		for (int i = 0; i < 3; i++) k.RotateWheel();
		EngineHost.Run(0.6f);
		Assert.Equal(0, Y(ab) + Y(mp) + Y(lk), 3);
		Assert.Equal(0, k.position);
		Assert.Equal(0, Ang(k), 2);
		NoErrors();
	}

	static Transform Tower<T>(float x, int n) where T : Component
	{
		GameObject g = M("tw", x);
		A<AudioSource>(g); A<T>(g);
		for (int i = 0; i < n; i++) M("pos" + (char)('A' + i), 0, i, g);
		return M("Tower", 0, 0, g).transform;
	}

	static int Count(string n)
	{
		int i = 0;
		for (GameObject g; (g = GameObject.Find(n)) != null; i++) g.name = "counted";
		return i;
	}

	[Fact]
	public void Job16_TimedPlatformsKeepTheirRhythm()
	{
		L02_VerticalMovPlatform v = null; Transform t4 = null, t3 = null, t2 = null; L18_otocnyBlokController b1 = null, b2 = null;
		Rigidbody2D r1 = null, r2 = null; L07_platformSpawner sp = null, sp2 = null;
		EngineHost.Build(() =>
		{
			v = A<L02_VerticalMovPlatform>(M("v")); A<AudioSource>(v.gameObject);
			v.posA = M("A").transform; v.posB = M("B", 0, 2).transform; v.speed = 50; v.delay = 1;
			v.particles = A<ParticleSystem>(M("ps"));
			t4 = Tower<L08_movingTower>(1, 4); t3 = Tower<L08_movingTower2>(2, 3); t2 = Tower<L08_movingTower3>(3, 2);
			b1 = A<L18_otocnyBlokController>(M("b1")); b1.turnSpeed = 50;
			b2 = A<L18_otocnyBlokController>(M("b2")); b2.turnSpeed = 50; b2.startArmed = false;
			r1 = A<Rigidbody2D>(M("r1")); A<_010_KolotocController>(r1.gameObject).rotateSpeed = 90;
			r2 = A<Rigidbody2D>(M("r2")); _010_KolotocController k = A<_010_KolotocController>(r2.gameObject); k.rotateSpeed = 90; k.directionRight = false;
			Transform pf = EngineHost.Prefab("pf", g => A<L07_platformMover>(g)).transform;
			sp = A<L07_platformSpawner>(M("sp")); sp.spawnPoint = M("spawn", 0, 7);
			sp.L07_movingPlatformPrefab = sp.L07_movingPlatform2Prefab = pf; sp.randomTimer = false; sp.Timer = 0.5f;
			sp2 = A<L07_platformSpawner>(M("sp2")); sp2.spawnPoint = M("spawn", 0, 7);
			sp2.L07_movingPlatformPrefab = sp2.L07_movingPlatform2Prefab = EngineHost.Prefab("pf2", g => { }).transform;
			sp2.randomTimer = false; sp2.twoRandomValues = true; sp2.Timer = 0.1f; sp2.twoTimerValues = new Vector2(0.5f, 5);
			sp2.closePlatfCount = 3; sp2.farPlatgCount = 2;
		});
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { 4, 0 }, new[] { sp2.closePlatfCount, sp2.farPlatgCount });
		EngineHost.Run(0.6f);
		Assert.Equal(new[] { 0, 1 }, new[] { sp2.closePlatfCount, sp2.farPlatgCount });
		GameObject c = GameObject.Find("pf(Clone)");
		Assert.InRange(c.transform.position.x, 0.2f, 0.35f);
		Assert.Equal(7, Y(c), 3);
		EngineHost.Run(0.5f);
		Assert.Equal(2, Count("pf(Clone)"));
		Assert.Equal(2, Count("pf2(Clone)"));
		Assert.Equal(0, Y(v), 3);
		Assert.Equal(new[] { 1f, 1, 1 }, new[] { Y(t4), Y(t3), Y(t2) });
		Assert.Equal(0, Ang(b1), 2);
		Assert.Equal(90, Ang(b2), 2);
		Assert.Equal(90, r1.angularVelocity);
		Assert.Equal(-90, r2.angularVelocity);
		EngineHost.Run(1.2f);
		Assert.Equal(2, Y(v), 3);
		Assert.True(v.particles.isPlaying);
		EngineHost.Run(1);
		Assert.Equal(0, Y(v), 3);
		Assert.Equal(new[] { 3f, 0, 1 }, new[] { Y(t4), Y(t3), Y(t2) });
		Assert.Equal(3, t4.parent.GetComponent<AudioSource>().played.Count);
		EngineHost.Run(2);
		Assert.Equal(90, Ang(b1), 2);
		Assert.Equal(180, Ang(b2), 2);
		NoErrors();
	}

	[Fact]
	public void Job16_RespawnersReplaceTheirPlatforms()
	{
		L08_collapsingPlatformsSpawner c = null; L11_swingPtfRespawn s = null; GameObject old = null; Transform par = null;
		EngineHost.Build(() =>
		{
			c = A<L08_collapsingPlatformsSpawner>(M("cs"));
			c.parent = M("par"); par = c.parent.transform;
			for (int i = 1; i < 10; i++)
			{
				typeof(L08_collapsingPlatformsSpawner).GetField("platform0" + i).SetValue(c, EngineHost.Prefab("Platform_Collapsing0" + i, g => A<BoxCollider2D>(g)));
				typeof(L08_collapsingPlatformsSpawner).GetField("posPlatform0" + i).SetValue(c, M("p", i));
			}
			s = A<L11_swingPtfRespawn>(M("sw", 0, 5));
			old = M("Ropeplatform02", 0, 0, s.gameObject);
			s.swingPlatformPrefab = EngineHost.Prefab("swing", g => { });
			s.position = new Vector3(1, -2, 0);
		});
		EngineHost.Run(1.4f);
		Assert.Empty(par.GetComponentsInChildren<BoxCollider2D>(true));
		EngineHost.Run(0.2f);
		BoxCollider2D[] first = par.GetComponentsInChildren<BoxCollider2D>(true);
		Assert.Equal(9, first.Length);
		Assert.Equal(9, first[8].transform.position.x, 3);
		c.RespawnPlatforms();
		EngineHost.Run(1.1f);
		Assert.Equal(9, par.GetComponentsInChildren<BoxCollider2D>(true).Length);
		Assert.True(first[0] == null);
		s.respawnTrigger = true; EngineHost.Step();
		GameObject n = GameObject.Find("swing(Clone)");
		Assert.True(old == null);
		Assert.Equal(new Vector3(1, 3, 0), n.transform.position);
		s.SendMessage("RespawnSwingPlatform"); EngineHost.Step();
		Assert.True(n == null);
		NoErrors();
	}

	[Fact]
	public void Job17_TobyHittingTheRopeThreeTimesDropsItsCog()
	{
		L04_animatedRope r = null; Rigidbody2D cog = null; GameObject push = null;
		EngineHost.Build(() =>
		{
			Scene.Level(-1.5f);
			r = A<L04_animatedRope>(Scene.Zone(M("rope")));
			r.AnimatedSwingRope = A<Animator>(r.gameObject);
			r.cog = cog = A<Rigidbody2D>(M("cog", 0, 3, r.gameObject)); cog.isKinematic = true;
			A<CircleCollider2D>(cog.gameObject).enabled = false;
			(push = M("isPushingCollider", 0, 0, cog.gameObject)).SetActive(false);
		});
		for (int i = 0; i < 4; i++)
		{
			Assert.True(cog.isKinematic);
			Scene.Hold(KeyCode.RightArrow, 40); Scene.Hold(KeyCode.LeftArrow, 40); EngineHost.Step(50);
		}
		Assert.False(cog.isKinematic);
		Assert.Null(cog.transform.parent);
		Assert.True(cog.GetComponent<CircleCollider2D>().enabled);
		Assert.True(push.activeSelf);
		Assert.True(r.AnimatedSwingRope.GetBool("swing"));
		NoErrors();
	}

	[Fact]
	public void Job17_SpawnedCogsRaiseTheWaterAndTheDrainLowersIt()
	{
		CogSpawnController m = null; L05_TriggerCogWater w = null; L04_waterHladinaController h = null;
		EngineHost.Build(() =>
		{
			Transform pf = EngineHost.Prefab("cog", g => { g.tag = "cog"; A<CircleCollider2D>(g); A<Rigidbody2D>(g).velocity = new Vector2(0, -20); }).transform;
			CogSpawnController a = A<CogSpawnController>(M("auto")); A<AudioSource>(a.gameObject);
			a.cog_PF = pf; a.spawnPosition = M("sp", 0, 3).transform; a.spawnDelay = 3;
			m = A<CogSpawnController>(M("man")); m.cog_PF = pf; m.spawnPosition = a.spawnPosition; m.spawnDelay = 2;
			w = A<L05_TriggerCogWater>(Scene.Zone(M("water")));
			A<BoxCollider2D>(M("box", 0, -5));
			GameObject lake = M("lake", 9);
			M("posA", 0, 0, lake); M("posB", 0, -1, lake);
			h = A<L04_waterHladinaController>(M("surface", 0, 0, lake)); A<AudioSource>(h.gameObject); h.moveSpeed = 1;
		});
		EngineHost.Step();
		m.trigger = true;
		EngineHost.Run(0.5f);
		Assert.Equal(0.2f, Y(w), 3);
		EngineHost.Run(4.8f);
		Assert.Equal(0.4f, Y(w), 3);
		EngineHost.Run(2.5f);
		Assert.Equal(0.4f, Y(w), 3);
		EngineHost.Run(0.5f);
		Assert.Equal(0.6f, Y(w), 3);
		h.trigger = true;
		EngineHost.Run(0.5f);
		Assert.Equal(-0.5f, Y(h), 2);
		Assert.True(h.GetComponent<AudioSource>().isPlaying);
		EngineHost.Run(1);
		Assert.Equal(-1, Y(h), 3);
		NoErrors();
	}
}
