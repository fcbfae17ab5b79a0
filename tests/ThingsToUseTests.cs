/*
 * Drives levers, buttons, lifts, doors, gates, platforms, spawners and water through EngineHost
 * frames and checks where they end up. Each test builds its objects inside EngineHost.Build, then
 * steps 0.02 s frames (set by EngineTest) or runs whole seconds. Input comes from keys, the
 * virtual USE and ButtonDown buttons, or SendMessage calls. The tests then assert positions,
 * angles, colors, animator flags and played clips. Objects start at y 0 unless placed, so a height
 * reads directly as distance moved, and L04_doorMoveUp targets count messages through their
 * height. EngineTest restores the scripts' statics before each test, so a setting changed in one
 * test does not reach the next.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>
/// Several setups here use speed 50, which at 0.02 s a frame covers one unit per frame, so their
/// one-unit moves can be checked after a single Step.
/// </summary>
public class ThingsToUseTests : EngineTest
{
	/// <summary>
	/// Assert.Equal compares these against SpriteRenderer.color exactly, so lamps and panels must
	/// be given these same values.
	/// </summary>
	static readonly Color Green = new Color(0, 1, 0), Red = new Color(1, 0, 0);

	/// <summary>
	/// Wraps Scene.Make so a parent can be passed as a GameObject; a null parent gives a root
	/// object at (x, y).
	/// </summary>
	static GameObject Make(string n, float x = 0, float y = 0, GameObject p = null) { return Scene.Make(n, x, y, p == null ? null : p.transform); }
	static T Add<T>(GameObject g) where T : Component { return g.AddComponent<T>(); }
	/// <summary>
	/// Gives a fresh SpriteRenderer on a root object "s" at the origin, for scripts that only need
	/// something to recolor or show and hide.
	/// </summary>
	static SpriteRenderer Sprite() { return Add<SpriteRenderer>(Make("s")); }
	// A trigger zone at x with an AudioSource and the script.
	static T Zone<T>(float x) where T : Component { GameObject g = Scene.Zone(Make(typeof(T).Name, x)); Add<AudioSource>(g); return Add<T>(g); }
	// Counts the "MoveUp" messages it gets: each raises it 2.1.
	static L04_doorMoveUp Up() { return Add<L04_doorMoveUp>(Make("up")); }
	/// <summary>
	/// Turns a height back into a count: Up() objects start at y 0, so after two MoveUp messages y
	/// is 4.2, and 4.2 / 2.1 rounds to 2. Rounding absorbs float drift.
	/// </summary>
	static int MoveUps(L04_doorMoveUp u) { return Mathf.RoundToInt(u.transform.position.y / 2.1f); }
	/// <summary>
	/// Takes a GameObject or a Component; any other UnityEngine.Object fails the cast and throws.
	/// </summary>
	static Transform TransformOf(Object o) { return o is GameObject g ? g.transform : ((Component)o).transform; }
	/// <summary>
	/// eulerAngles.z is reported in 0..360, so a handle tipped to -30 degrees is asserted as 330
	/// and one at -8 as 352.
	/// </summary>
	static float Angle(Object o) { return TransformOf(o).eulerAngles.z; }
	static float Y(Object o) { return TransformOf(o).position.y; }
	/// <summary>
	/// Presses the virtual USE button, not a key, then runs one frame so scripts reading it in
	/// their update see the press.
	/// </summary>
	static void Use() { EngineHost.PressButton("USE"); EngineHost.Step(); }

	// A Door2Controller finding its children door, posA (0, 0) and posB (0, 2).
	static Door2Controller Door(float x = 5)
	{
		// Door2Controller finds door, posA and posB as children by name; the positions give the
		// door 2 units of travel upward.
		GameObject g = Make("door2", x);
		Make("door", 0, 0, g); Make("posA", 0, 0, g); Make("posB", 0, 2, g);
		Add<AudioSource>(g);
		Door2Controller d = Add<Door2Controller>(g);
		// An empty array, not null, so there are no particles to play.
		d.particles = new ParticleSystem[0];
		// At 4 units a second and 0.02 s a frame the door moves 0.08 per frame, which matches the
		// 0.8 after 10 frames asserted in DoorsReverseOpenCloseAndWaitAsCoded.
		d.moveSpeed = 4;
		return d;
	}

	static L00_paka Lever(L04_doorMoveUp u, float x = 0)
	{
		// Zone<L00_paka> names the object after its type and gives it an AudioSource and a 1×1
		// trigger.
		L00_paka k = Zone<L00_paka>(x);
		// The handle is a child "h" at the lever's origin, and its z angle is what the tests read
		// to tell the lever's state.
		k.paka_paka = Make("h", 0, 0, k.gameObject);
		k.isPakaActive = true;
		// objectToControl and messageToSend are parallel arrays: message i goes to object i.
		k.objectToControl = new[] { u.gameObject };
		k.messageToSend = new[] { "MoveUp" };
		return k;
	}

	static SpriteRenderer Lamp(L00_paka k)
	{
		SpriteRenderer r = Sprite();
		// The light takes its state from lever k; the tests expect colorOn (Green) while the lever
		// is switched on and colorOff (Red) while it is inactive.
		L04_pakaLight l = Add<L04_pakaLight>(r.gameObject);
		l.paka = k; l.colorOn = Green; l.colorOff = Red;
		return r;
	}

	[Fact]
	public void UseInReachOfALeverTurnsItsHandleAndSendsEachMessage()
	{
		// Build runs the callback before returning, so these locals are filled by the time the
		// asserts use them.
		L00_paka k = null; Door2Controller d = null; L04_doorMoveUp u = null; SpriteRenderer lamp = null; Animator sk = null;
		EngineHost.Build(() =>
		{
			// toby starts at x -2 and the lever zone is at x 1, so the lever comes in reach only
			// after the walk below.
			sk = Scene.Level(-2).skeleton.GetComponent<Animator>();
			k = Lever(u = Up(), 1);
			d = Door();
			// A null object with an empty message sits between the two real pairs, and NoErrors at
			// the end expects the lever to pass over it without logging.
			k.objectToControl = new[] { d.gameObject, null, u.gameObject };
			k.messageToSend = new[] { "OpenClose", "", "MoveUp" };
			lamp = Lamp(k);
		});
		// 120 frames of RightArrow carry toby into the lever's trigger, and the 60 frames after
		// let him stop before anything is checked.
		Scene.Hold(KeyCode.RightArrow, 120);
		EngineHost.Step(60);
		// Before any use the handle rests at 330 and nothing has moved up.
		Assert.Equal(330, Angle(k.paka_paka), 0);
		Assert.Equal(0, MoveUps(u));
		// Tap presses E for one frame, then runs 60 more. The door needs 2 / 0.08 = 25 frames to
		// cover its travel, so it is at posB when the asserts run.
		Scene.Tap(KeyCode.E, 60);
		Assert.Equal(60, Angle(k.paka_paka), 0);
		Assert.True(k.GetComponent<AudioSource>().isPlaying);
		Assert.True(d.isDoorOpened);
		Assert.Equal(2, d.door.localPosition.y, 3);
		Assert.Equal(1, MoveUps(u));
		Assert.Equal(Green, lamp.color);
		// The skeleton's emptyUse flag stays false because the use reached a lever.
		Assert.False(sk.GetBool("emptyUse"));
		// A second use sends the same messages again: OpenClose closes the door, and MoveUp raises
		// u once more, so it counts 2 rather than going back to 0.
		Scene.Tap(KeyCode.E, 60);
		Assert.Equal(330, Angle(k.paka_paka), 0);
		Assert.Equal(0, d.door.localPosition.y, 3);
		Assert.Equal(2, MoveUps(u));
		NoErrors();
	}

	[Fact]
	public void LeverKeepsItsOneUseCartAndActiveRulesAndTogglesOnceAFrame()
	{
		// All three levers sit at x 0, where toby spawns, so one E tap reaches every one of them.
		L00_paka one = null, cart = null, off = null; L16_cartController c = null; SpriteRenderer lamp = null;
		L04_doorMoveUp u1 = null, u2 = null, u3 = null;
		EngineHost.Build(() =>
		{
			Scene.Level();
			one = Lever(u1 = Up()); one.isPakaForOneUse = true;
			cart = Lever(u2 = Up()); cart.isPakaInactiveInCart = true;
			// The callback assigns c while Prefab builds the cart, and the next line already uses
			// c, so the callback has run before Prefab returns.
			EngineHost.Prefab("cart", g => cart.cartController = c = Add<L16_cartController>(g));
			c.isPlayerInCart = true;
			off = Lever(u3 = Up()); off.isPakaActive = false;
			lamp = Lamp(off);
		});
		EngineHost.Step(5);
		Scene.Tap(KeyCode.E, 5);
		// Only the one-use lever acts: the cart lever is off while c.isPlayerInCart is true, and
		// off was built inactive, so its lamp shows Red.
		Assert.Equal(new[] { 1, 0, 0 }, new[] { MoveUps(u1), MoveUps(u2), MoveUps(u3) });
		Assert.Equal(Red, lamp.color);
		Scene.Tap(KeyCode.E, 5);
		// The second tap leaves u1 at 1 because that lever was for one use.
		Assert.Equal(1, MoveUps(u1));
		c.isPlayerInCart = false;
		off.SendMessage("SetPakaActive");
		// USE is set down in the same frame E is pressed. u2 and u3 each move by exactly one, so
		// two inputs in one frame make only one toggle.
		CrossPlatformInputManager.SetButtonDown("USE");
		Scene.Tap(KeyCode.E, 5);
		Assert.Equal(new[] { 1, 1, 1 }, new[] { MoveUps(u1), MoveUps(u2), MoveUps(u3) });
		Assert.Equal(Green, lamp.color);
		// SetPakaInActive is expected to turn the lever's collider back on even though it was
		// disabled here.
		off.GetComponent<BoxCollider2D>().enabled = false;
		off.SendMessage("SetPakaInActive");
		Assert.True(off.GetComponent<BoxCollider2D>().enabled);
		Scene.Tap(KeyCode.E, 5);
		// After SetPakaInActive only the cart lever answers: u2 goes to 2 and u3 stays at 1.
		Assert.Equal(new[] { 1, 2, 1 }, new[] { MoveUps(u1), MoveUps(u2), MoveUps(u3) });
		NoErrors();
	}

	/// <summary>
	/// These four lever types share field names but no type that declares them here, so the fields
	/// are set through dynamic, and a missing field fails only at run time. These levers take one
	/// object and one message string rather than arrays, and they carry a light object that moves
	/// between posA (y 0) and posB (y 1).
	/// </summary>
	static T LeverWithLight<T>(L04_doorMoveUp u) where T : Component
	{
		T k = Zone<T>(0);
		dynamic d = k;
		d.paka_paka = Make("h", 0, 0, k.gameObject);
		d.paka_svetlo = Make("l");
		d.paka_svetloPosA = Make("A");
		d.paka_svetloPosB = Make("B", 0, 1);
		d.objectToControl = u.gameObject;
		d.messageToSend = "MoveUp";
		d.isPakaActive = true;
		d.pakaSpeed = 25f;
		return k;
	}

	[Fact]
	public void OtherLeversSwitchOnUseWithTheirOwnRules()
	{
		// Statics return to their load values before each test, so this setting holds for this
		// test only.
		_GAME_SETTINGS.touchControll = false;
		L04_paka a = null; L04_cerpadloPaka b = null; paka03Controller c = null; paka04Controller d = null;
		L04_doorMoveUp ua = null, ub = null, uc = null, ud = null; SpriteRenderer la = null, lb = null;
		EngineHost.Build(() =>
		{
			Scene.Level();
			a = LeverWithLight<L04_paka>(ua = Up()); a.isPakaActive = false;
			la = Sprite();
			L04_panelOnOff_light p = Add<L04_panelOnOff_light>(la.gameObject);
			// The panel follows lever a, and the test expects Red while a is inactive and Green
			// after SetPakaActive.
			p.paka = a.gameObject; p.color1 = Green; p.color2 = Red;
			b = Zone<L04_cerpadloPaka>(0); Add<Animator>(b.gameObject);
			b.paka_paka = Make("h", 0, 0, b.gameObject); b.paka_svetlo = (lb = Sprite()).gameObject; b.svetloOn = Green; b.svetloOff = Red;
			b.waterParticles = Add<ParticleSystem>(Make("w"));
			b.objectToControl = (ub = Up()).gameObject; b.messageToSend = "MoveUp"; b.isPakaActive = true; b.pakaSpeed = 25;
			c = LeverWithLight<paka03Controller>(uc = Up()); c.isPakaForOneUse = true;
			d = LeverWithLight<paka04Controller>(ud = Up());
		});
		EngineHost.Step(5);
		// One Use reaches all four levers at x 0, where toby stands, and the 30 frames after let
		// their handles turn at pakaSpeed 25.
		Use();
		EngineHost.Step(30);
		// a is inactive, so ua stays 0; each of the other three has sent MoveUp once.
		Assert.Equal(new[] { 0, 1, 1, 1 }, new[] { MoveUps(ua), MoveUps(ub), MoveUps(uc), MoveUps(ud) });
		Assert.Equal(Red, la.color);
		Assert.Equal(Green, lb.color);
		Assert.True(b.GetComponent<Animator>().GetBool("run"));
		// b's animator "run" flag is set at once, but its water particles are expected only after
		// the second use.
		Assert.False(b.waterParticles.isPlaying);
		Assert.Equal(80, Angle(b.paka_paka), 1);
		Assert.Equal(325, Angle(c.paka_paka), 1);
		Assert.Equal(325, Angle(d.paka_paka), 1);
		// Switched on, the paka04Controller's light sits at posB, y 1.
		Assert.Equal(1, Y(d.paka_svetlo), 3);
		// This second Use comes before a is activated, so a ignores it. After it ub counts 2, uc
		// stays at 1 because c is for one use, and ud stays at 1 while d's handle and light return
		// to 0.
		Use();
		a.SendMessage("SetPakaActive");
		EngineHost.Step(50);
		Assert.Equal(new[] { 0, 2, 1, 1 }, new[] { MoveUps(ua), MoveUps(ub), MoveUps(uc), MoveUps(ud) });
		Assert.Equal(Green, la.color);
		Assert.True(b.waterParticles.isPlaying);
		Assert.Equal(0, Angle(d.paka_paka), 1);
		Assert.Equal(0, Y(d.paka_svetlo), 3);
		// Activating a without a use leaves its handle at 40.
		Assert.Equal(40, Angle(a.paka_paka), 1);
		Use();
		EngineHost.Step(30);
		// The third Use switches a at last (ua 1, handle 0, light at y 1), gives b a third MoveUp
		// and gives d its second.
		Assert.Equal(new[] { 1, 3, 1, 2 }, new[] { MoveUps(ua), MoveUps(ub), MoveUps(uc), MoveUps(ud) });
		Assert.Equal(0, Angle(a.paka_paka), 1);
		Assert.Equal(1, Y(a.paka_svetlo), 3);
		NoErrors();
	}

	/// <summary>
	/// Gives the button a trigger zone, an AudioSource and a separate sprite as buttonShadow; On
	/// then tells whether that shadow is shown.
	/// </summary>
	static T Btn<T>(float x) where T : Component
	{
		T b = Zone<T>(x);
		dynamic d = b;
		d.buttonShadow = Sprite().gameObject;
		return b;
	}

	static bool On(GameObject g) { return g.GetComponent<SpriteRenderer>().enabled; }

	[Fact]
	public void ButtonDownInReachMovesThePlatformAndRunsTheLift()
	{
		// Keyboard mode for this test; the next test leaves touchControll at its load value.
		_GAME_SETTINGS.touchControll = false;
		button_moveObject02 b = null; button_moveObject03 f = null; Elevator e = null;
		EngineHost.Build(() =>
		{
			PlayerControllerTouchLayer t = Scene.Level(-2);
			b = Btn<button_moveObject02>(1);
			b.controledObject2 = Make("p"); b.positionA = Make("A"); b.positionB = Make("B", 0, 3); b.speed = 10;
			f = Btn<button_moveObject03>(6);
			f.controledOBJ = Make("q"); f.positionA = Make("A"); f.positionB = Make("B", 0, 3); f.speed = 10;
			// A plain collider sits in f's zone at x 6, but toby never goes there, and f's
			// platform is expected to stay at 0, so in this mode that collider does not set f off.
			Add<BoxCollider2D>(Make("box", 6));
			e = Btn<Elevator>(1);
			e._GM = t._GM; e.hintArrow = Sprite().gameObject; e.hintTouch = Sprite().gameObject;
			Add<Animation>(e.elevator = Make("lift"));
		});
		// Walking right for 120 frames brings toby to the buttons at x 1. In reach, the Elevator
		// shows its hint arrow and keeps its shadow off.
		Scene.Hold(KeyCode.RightArrow, 120);
		Assert.False(On(e.buttonShadow));
		Assert.True(On(e.hintArrow));
		// One ButtonDown press raises b's platform 3 units within 40 frames and turns its shadow
		// off. The lift plays "Up", and the Elevator's shadow comes on while its hint arrow goes
		// off.
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step(40);
		Assert.Equal(3, Y(b.controledObject2), 3);
		Assert.False(On(b.buttonShadow));
		Assert.Equal(0, Y(f.controledOBJ), 3);
		Assert.Equal("Up", e.elevator.GetComponent<Animation>().played);
		Assert.True(On(e.buttonShadow));
		Assert.False(On(e.hintArrow));
		// A second press sends b's platform back to posA and shows its shadow again.
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step(40);
		Assert.Equal(0, Y(b.controledObject2), 3);
		Assert.True(On(b.buttonShadow));
		NoErrors();
	}

	/// <summary>
	/// Three stops at y 0, 1 and 2. At speed 50 each one-unit move finishes in one Step, so every
	/// switch is checked after a single frame.
	/// </summary>
	static L04_elevatorController Cycler()
	{
		L04_elevatorController c = Add<L04_elevatorController>(Make("c"));
		c.controlledObjectPositions = new[] { Make("0"), Make("1", 0, 1), Make("2", 0, 2) };
		c.speed = 50;
		return c;
	}

	[Fact]
	public void TouchControlsLeaveOnlyTheirOwnPathsAndAnyColliderArmsSomeButtons()
	{
		// No toby here, and touchControll keeps its load value; a plain "box" collider at the
		// origin lies in every button's zone.
		button_moveObject01 o = null; button_moveObject02 b = null; Elevator e = null; elevatorController02 s = null; L04_elevatorController c = null;
		EngineHost.Build(() =>
		{
			GameObject gm = Scene.GM();
			Scene.MainCamera();
			Add<BoxCollider2D>(Make("box"));
			o = Btn<button_moveObject01>(0);
			o.controledObject = Make("p"); o.positionA = Make("A"); o.positionB = Make("B", 0, 3); o.speed = 50;
			b = Btn<button_moveObject02>(0);
			b.controledObject2 = Make("q"); b.positionA = Make("A"); b.positionB = Make("B", 0, 3); b.speed = 50;
			e = Btn<Elevator>(0);
			e._GM = gm; e.hintArrow = Sprite().gameObject; e.hintTouch = Sprite().gameObject; e.delay = 1;
			Add<Animation>(e.elevator = Make("lift"));
			s = Btn<elevatorController02>(0);
			s._GM = gm; s.hintArrow = Sprite().gameObject; s.hintTouch = Sprite().gameObject;
			s.controlledObject = (c = Cycler()).gameObject;
		});
		EngineHost.Step(2);
		// o's shadow is off and both lift buttons show their touch hints, so the box alone puts
		// them in reach.
		Assert.False(On(o.buttonShadow));
		Assert.True(On(e.hintTouch));
		Assert.True(On(s.hintTouch));
		EngineHost.PressButton("ButtonDown");
		// ButtonDown plus an E tap raises o's platform to 3 and moves cycler c to stop 1, while
		// b's platform and the Elevator's lift stay put.
		Scene.Tap(KeyCode.E, 2);
		Assert.Equal(3, Y(o.controledObject), 3);
		Assert.Equal(0, Y(b.controledObject2), 3);
		Assert.Null(e.elevator.GetComponent<Animation>().played);
		Assert.Equal(1, Y(c), 3);
		// OnLeftClick runs the Elevator here: it plays "Up", shows the shadow and hides the touch
		// hint.
		e.SendMessage("OnLeftClick");
		Assert.Equal("Up", e.elevator.GetComponent<Animation>().played);
		Assert.True(On(e.buttonShadow));
		Assert.False(On(e.hintTouch));
		// After 1.1 s, past e.delay of 1, the shadow is off again, and a second click turns it
		// back on.
		EngineHost.Run(1.1f);
		Assert.False(On(e.buttonShadow));
		e.SendMessage("OnLeftClick");
		Assert.True(On(e.buttonShadow));
		// The next ButtonDown sends o's platform back to 0 and moves c on to stop 2.
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step(2);
		Assert.Equal(0, Y(o.controledObject), 3);
		Assert.Equal(2, Y(c), 3);
		NoErrors();
	}

	[Fact]
	public void UseAtTheLiftButtonRaisesTheLiftThatComesBackAfterItsDelay()
	{
		L01_elevatorControll l = null;
		EngineHost.Build(() =>
		{
			// toby stands at x 0 in the button's zone, and the lift is at x 5, away from him.
			PlayerControllerTouchLayer t = Scene.Level();
			elevatorController02 s = Btn<elevatorController02>(0);
			s._GM = t._GM; s.hintArrow = Sprite().gameObject; s.hintTouch = Sprite().gameObject;
			l = Add<L01_elevatorControll>(Make("lift", 5));
			// The lift travels 3 units at speed 10 and waits delay = 2 s before going back.
			l.posA = Make("A", 5); l.posB = Make("B", 5, 3); l.speed = 10; l.delay = 2;
			s.controlledObject = l.gameObject;
		});
		EngineHost.Step(5);
		// E reaches the button, and 50 frames are 1 s, enough for the lift to reach posB at y 3.
		Scene.Tap(KeyCode.E, 50);
		Assert.Equal(3, Y(l), 2);
		// Left alone for 2 s, the lift has come back to y 0.
		EngineHost.Run(2);
		Assert.Equal(0, Y(l), 2);
		// Each further E tap toggles the lift, up to 3 and then down to 0, with 30 frames after
		// each tap.
		Scene.Tap(KeyCode.E, 30);
		Assert.Equal(3, Y(l), 2);
		Scene.Tap(KeyCode.E, 30);
		Assert.Equal(0, Y(l), 2);
		NoErrors();
	}

	[Fact]
	public void LiftsCycleToggleAndStopWhereCoded()
	{
		L04_elevatorController c = null; L12_elevatorLerp lp = null; L12_nextLevElevator n = null; L20_elevatorController t = null;
		L18_elevatorController f = null; PlayerControllerTouchLayer p = null; Door2Controller d = null;
		EngineHost.Build(() =>
		{
			p = Scene.Level();
			// startPositon 1 puts the cycler at its middle stop, y 1, on the first frame.
			c = Cycler(); c.startPositon = 1;
			lp = Add<L12_elevatorLerp>(Make("lp")); Add<AudioSource>(lp.gameObject);
			lp.elevator1 = Make("e1", 1); lp.elevator2 = Make("e2", 2);
			lp.posA = Make("a"); lp.posB = Make("b", 5, 4); lp.posC = Make("c", 5, 8); lp.speed = 50;
			n = Add<L12_nextLevElevator>(Make("n")); n.minY = -1; n.speed = 5;
			t = Add<L20_elevatorController>(Make("t"));
			t.posA = Make("a", 0, 1).transform; t.posB = Make("b", 0, 2).transform; t.posC = Make("c", 0, 3).transform; t.moveSpeed = 500;
			f = Add<L18_elevatorController>(Make("f", 0, 9));
			f.floor = Make("fl", 0, 0, f.gameObject).transform; f.playerController = p; f.moveSpeed = 2;
			d = Door();
			L21_elevatorStarter st = Add<L21_elevatorStarter>(Make("s"));
			st.door02 = d; st.delay = 3;
		});
		EngineHost.Step();
		Assert.Equal(1, Y(c), 3);
		Assert.Equal(1, Y(t), 3);
		// Switch goes from 1 to 2, then from the last stop wraps round to 0.
		c.SendMessage("Switch"); EngineHost.Step();
		Assert.Equal(2, Y(c), 3);
		c.SendMessage("Switch"); EngineHost.Step();
		Assert.Equal(0, Y(c), 3);

		// ChangeTargetPos sends both elevators to posB's height of 4, while elevator2 keeps its
		// own x of 2 even though posB lies at x 5.
		lp.SendMessage("ChangeTargetPos"); EngineHost.Step();
		Assert.Equal(4, Y(lp.elevator1), 3);
		Assert.Equal(4, Y(lp.elevator2), 3);
		Assert.Equal(2, lp.elevator2.transform.position.x, 3);
		// elevator2 goes on to posC at y 8, and the AudioSource is playing.
		EngineHost.Step(30);
		Assert.Equal(8, Y(lp.elevator2), 3);
		Assert.True(lp.GetComponent<AudioSource>().isPlaying);
		lp.SendMessage("ChangeTargetPos"); EngineHost.Step(30);
		// A second ChangeTargetPos brings both back to y 0, checked through their sum.
		Assert.Equal(0, Y(lp.elevator1) + Y(lp.elevator2), 3);

		// MoveDown at speed 5 moves 0.1 a frame, and the range lets it stop up to one such step
		// below minY -1.
		n.SendMessage("MoveDown"); EngineHost.Run(1);
		Assert.InRange(Y(n), -1.11f, -1f);

		// RunElevator and trigger step the elevator from posA (1) to posB (2) to posC (3), and
		// RunElevator at posC sends it back to posA. moveSpeed 500 makes each move finish within
		// one frame.
		t.RunElevator(); EngineHost.Step();
		Assert.Equal(2, Y(t), 3);
		t.trigger = true; EngineHost.Step();
		Assert.Equal(3, Y(t), 3);
		t.RunElevator(); EngineHost.Step();
		Assert.Equal(1, Y(t), 3);

		Assert.False(d.isDoorOpened);
		// MoveElevator disables toby's controller at once. The floor starts at y 9 and moves down
		// at moveSpeed 2, so after 0.5 s it is at 8.
		f.SendMessage("MoveElevator");
		Assert.False(p.enabled);
		EngineHost.Run(0.5f);
		Assert.Equal(8, Y(f.floor), 3);
		// After 0.6 s more the floor is asserted at 7, not 6.8, so it stops there; by then door d,
		// given to the L21_elevatorStarter, has opened.
		EngineHost.Run(0.6f);
		Assert.Equal(7, Y(f.floor), 3);
		Assert.True(d.isDoorOpened);
		NoErrors();
	}

	[Fact]
	public void TobyWalkingInClosesTheBridgeOnceAndPushesTheWallDown()
	{
		Door2Controller d = null; GameObject sq = null; Animator wa = null;
		EngineHost.Build(() =>
		{
			// toby starts at x -2, the closer zone is at 0 and the wall zone at 2, so walking
			// right crosses both.
			PlayerControllerTouchLayer t = Scene.Level(-2);
			L11_bridgeCloser b = Add<L11_bridgeCloser>(Scene.Zone(Make("closer")));
			b.bridge = (d = Door(8)).gameObject; b.message = "OpenClose";
			L01_brokenableWall w = Zone<L01_brokenableWall>(2);
			wa = Add<Animator>(w.gameObject);
			w.tobySkeleton = t.skeleton.GetComponent<Animator>(); w.square = sq = Make("sq", 2);
		});
		// After the walk the bridge door has opened, the wall's animator has isBreaking set, and
		// its square is still shown.
		Scene.Hold(KeyCode.RightArrow, 175);
		Assert.True(d.isDoorOpened);
		Assert.True(wa.GetBool("isBreaking"));
		Assert.True(sq.activeSelf);
		// With the wall's animator in its break state, the walk back finishes the break:
		// isBreaking clears and the square is hidden.
		wa.stateName = "L01_brokeableWall_break";
		Scene.Hold(KeyCode.LeftArrow, 100);
		Assert.False(wa.GetBool("isBreaking"));
		Assert.False(sq.activeSelf);
		// Walking back through the closer leaves the bridge open, so it closes only once.
		Assert.True(d.isDoorOpened);
		NoErrors();
	}

	[Fact]
	public void DoorsReverseOpenCloseAndWaitAsCoded()
	{
		Door2Controller d = null, m = null; L06_CeilingDoor cd = null; Camera cam = null;
		EngineHost.Build(() =>
		{
			cam = Scene.MainCamera();
			d = Door(0);
			d.particles = new[] { Add<ParticleSystem>(Make("dust")) };
			// With camShake on, this door is expected to leave the main camera at z -70 once it
			// moves.
			d.camShake = true; d.camShakeStrength = 0.5f; d.camShakeDrag = 0.1f;
			Add<DoorMoveAudio>(d.gameObject);
			// m moves by lerp, and the ceiling door opens it later as its miniPuzzle.
			m = Door(3); m.lerpMove = true;
			cd = Add<L06_CeilingDoor>(Make("ceiling")); Add<Animator>(cd.gameObject);
			cd.miniPuzzle = m;
		});
		EngineHost.Step();
		// 10 frames at 0.08 a frame put the door at 0.8 of its 2 units; it is marked opened, and
		// its dust and sound run.
		d.SendMessage("OpenClose"); EngineHost.Step(10);
		Assert.Equal(0.8f, d.door.localPosition.y, 3);
		Assert.True(d.isDoorOpened);
		Assert.True(d.particles[0].isPlaying);
		Assert.True(d.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(-70, cam.transform.position.z);
		// OpenClose mid-way reverses the door: 5 frames take it from 0.8 back to 0.4, and it is
		// marked closed.
		d.SendMessage("OpenClose"); EngineHost.Step(5);
		Assert.Equal(0.4f, d.door.localPosition.y, 3);
		Assert.False(d.isDoorOpened);
		// trigger sends the door all the way to posB at 2 within 50 frames. OpenDoor when it is
		// already there leaves it put, and CloseDoor brings it to 0.
		d.trigger = true; EngineHost.Step(50);
		Assert.Equal(2, d.door.localPosition.y, 3);
		d.SendMessage("OpenDoor"); EngineHost.Step(5);
		Assert.Equal(2, d.door.localPosition.y, 3);
		d.SendMessage("CloseDoor"); EngineHost.Step(30);
		Assert.Equal(0, d.door.localPosition.y, 3);

		d.SendMessage("PlaySound");
		// The ceiling door sets "open" at once but opens m only after about 2 s: m is closed at
		// 1.9 s and opened by 2.1 s.
		cd.SendMessage("OpenDoor");
		Assert.True(cd.GetComponent<Animator>().GetBool("open"));
		EngineHost.Run(1.9f);
		Assert.False(m.isDoorOpened);
		EngineHost.Run(0.2f);
		Assert.True(m.isDoorOpened);
		// Moving by lerp, m is part way after 0.2 s and reaches 2 within 3 s more.
		Assert.InRange(m.door.localPosition.y, 0.01f, 1);
		EngineHost.Run(3);
		Assert.Equal(2, m.door.localPosition.y, 2);
		// The sound started by PlaySound is still on 5.1 s later and has stopped by 14.1 s.
		Assert.True(d.GetComponent<AudioSource>().isPlaying);
		EngineHost.Run(9);
		Assert.False(d.GetComponent<AudioSource>().isPlaying);
		NoErrors();
	}

	[Fact]
	public void GatesAndWallsMoveOnTheirMessagesAndTheStillGateIsSilent()
	{
		L15_slowGateController g = null; L04_gateOpen o = null; L03_wallDown w = null; BoxCollider2D inv = null;
		AudioClip clip = new AudioClip();
		EngineHost.Build(() =>
		{
			GameObject go = Make("gate", 0, -3);
			Add<AudioSource>(go);
			g = Add<L15_slowGateController>(go);
			// The gate sits at posA, y -3, with posB at y -1; it rises at 2 units a second and
			// falls at 1.
			g.gatePosA = Make("A", 0, -3).transform; g.gatePosB = Make("B", 0, -1).transform;
			g.gateSpeedUp = 2; g.gateSpeedDown = 1;
			o = Add<L04_gateOpen>(Make("gate2")); Add<AudioSource>(o.gameObject);
			o.angleB = 90; o.speed = 90; o.L10_bridge = clip;
			w = Add<L03_wallDown>(Make("wd"));
			w.wall = Make("wall", 0, 5); w.PosA = Make("A", 0, 4); w.PosB = Make("B"); w.speed = 50;
			inv = Add<BoxCollider2D>(Make("inv")); Add<L01_invisibleWall>(inv.gameObject);
			inv.enabled = false;
		});
		EngineHost.Step(3);
		AudioSource a = g.GetComponent<AudioSource>();
		// While the gate is idle, its AudioSource is silent.
		Assert.Equal(0, a.volume);
		// 10 frames are 0.2 s, and at 2 units a second -3 + 0.4 = -2.6. While rising, volume is
		// 0.7 and pitch 1.1.
		g.SendMessage("GateOpen"); EngineHost.Step(10);
		Assert.Equal(0.7f, a.volume);
		Assert.Equal(1.1f, a.pitch);
		Assert.Equal(-2.6f, Y(g), 3);
		// 40 more frames finish the 2 units at y -1. With no further message, the next 25 frames
		// (0.5 s at 1 unit a second) bring the gate down to -1.5.
		EngineHost.Step(40);
		Assert.Equal(-1, Y(g), 3);
		EngineHost.Step(25);
		Assert.Equal(-1.5f, Y(g), 3);
		// GateClose keeps the gate going down: at -2 after 0.5 s with pitch 0.9, then at -3 after
		// 1.5 s more with volume back to 0.
		g.SendMessage("GateClose"); EngineHost.Step(25);
		Assert.Equal(-2, Y(g), 3);
		Assert.Equal(0.9f, a.pitch);
		EngineHost.Run(1.5f);
		Assert.Equal(0, a.volume);
		Assert.Equal(-3, Y(g), 3);

		Assert.Equal(0, o.transform.localEulerAngles.z, 3);
		// At speed 90, 60 frames (1.2 s) turn the gate the full 90 degrees to angleB, and it plays
		// its L10_bridge clip once.
		o.SendMessage("OpenGate"); EngineHost.Step(60);
		Assert.Equal(90, o.transform.localEulerAngles.z, 2);
		Assert.True(o.isGateOpen);
		Assert.Equal(new[] { clip }, o.GetComponent<AudioSource>().played);
		// A second OpenGate turns it back, and 25 frames (0.5 s) bring it to 45.
		o.SendMessage("OpenGate"); EngineHost.Step(25);
		Assert.Equal(45, o.transform.localEulerAngles.z, 2);

		// The wall starts at y 5 but is at posA, y 4, after three frames; MoveDown puts it at
		// posB, y 0, in one frame.
		Assert.Equal(4, Y(w.wall), 3);
		w.SendMessage("MoveDown"); EngineHost.Step();
		Assert.Equal(0, Y(w.wall), 3);
		// TurnWallOn enables the collider that was disabled at build.
		inv.SendMessage("TurnWallOn");
		Assert.True(inv.enabled);
		NoErrors();
	}

	static MainAudioPlayer Mixer()
	{
		// Three clips, read by index in the tests below: Played(mx, 2) on stepping onto a
		// platform, 1 on a hit and 0 on a break.
		MainAudioPlayer a = Add<MainAudioPlayer>(Make("_MainAudioPlayer"));
		Add<AudioSource>(a.gameObject);
		a.audioClips = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
		return a;
	}

	/// <summary>
	/// True when that clip is in the source's played list.
	/// </summary>
	static bool Played(MainAudioPlayer a, int i) { return a.GetComponent<AudioSource>().played.Contains(a.audioClips[i]); }

	[Fact]
	public void TobyWalkingOverBreakingPlatformsCollapsesThem()
	{
		MainAudioPlayer mx = null; Animator pa = null; BoxCollider2D pl = null; CollapsiblePartController cp = null;
		EngineHost.Build(() =>
		{
			Scene.Level(-2);
			mx = Mixer();
			oneWaycolider ow = Add<oneWaycolider>(Scene.Zone(Make("oneway", -2)));
			// The one-way platform's collider at y 1 starts disabled and is enabled once toby has
			// walked on past.
			ow.platform = pl = Add<BoxCollider2D>(Make("pl", -2, 1));
			L04_stepOnChecker so = Add<L04_stepOnChecker>(Scene.Zone(Make("step", 1)));
			so.platformParent = Make("pp"); pa = Add<Animator>(so.platformParent);
			// A kinematic part at x 3 that is expected to shake when toby comes near and to drop a
			// second later.
			cp = Add<CollapsiblePartController>(Scene.Zone(Make("part", 3)));
			Add<Rigidbody2D>(cp.gameObject).isKinematic = true;
		});
		EngineHost.Step(3);
		Assert.False(pl.enabled);
		// 150 frames of walking right carry toby over the step zone at x 1: the platform parent
		// gets "collapse" and clip 2 plays, but the part at 3 is not yet shaking.
		Scene.Hold(KeyCode.RightArrow, 150);
		Assert.True(pl.enabled);
		Assert.True(Played(mx, 2));
		Assert.True(pa.GetBool("collapse"));
		Assert.False(cp.shake);
		Scene.Hold(KeyCode.RightArrow, 60);
		Assert.True(cp.shake);
		// While shaking, the part stays within half a unit of x 3.
		Assert.InRange(cp.transform.position.x, 2.5f, 3.5f);
		EngineHost.Run(1);
		Assert.True(cp.fall);
		Assert.False(cp.GetComponent<Rigidbody2D>().isKinematic);
		NoErrors();
	}

	/// <summary>
	/// One hit is one frame inside the zone at the origin with the given velocity, then one frame
	/// back at y 9 outside it, so each call gives one entry and one exit.
	/// </summary>
	static void Hit(GameObject g, float vx, float vy)
	{
		g.GetComponent<Rigidbody2D>().velocity = new Vector2(vx, vy);
		g.transform.position = new Vector3(0, 0, 0); EngineHost.Step();
		g.transform.position = new Vector3(0, 9, 0); EngineHost.Step();
	}

	/// <summary>
	/// A kinematic body with a collider, parked at y 9 outside every zone until Hit or the test
	/// moves it.
	/// </summary>
	static GameObject Body(string n)
	{
		GameObject g = Make(n, 0, 9);
		Add<BoxCollider2D>(g);
		Add<Rigidbody2D>(g).isKinematic = true;
		return g;
	}

	[Fact]
	public void PlatformsBreakOnHardHitsAndCollapseAfterTheirDelay()
	{
		MainAudioPlayer mx = null; BrokenPlatfJumpForceChecker bp = null; GameObject t = null, ram = null, c1 = null;
		Rigidbody2D piece = null; L04_doorMoveUp u = null; L04_stepOnChecker so = null; Camera cam = null;
		EngineHost.Build(() =>
		{
			cam = Scene.MainCamera();
			mx = Mixer();
			t = Body("toby"); ram = Body("beranidlo");
			bp = Add<BrokenPlatfJumpForceChecker>(Scene.Zone(Make("broken")));
			bp.platformPieces = new[] { (piece = Add<Rigidbody2D>(Make("piece"))).gameObject };
			piece.isKinematic = true;
			bp.objects = new[] { (u = Up()).gameObject }; bp.messages = new[] { "MoveUp" };
			bp.playHitParticle = true;
			bp.dustParticlePF = EngineHost.Prefab("dust", g => { });
			bp.particlePosition = bp.transform;
			bp.invisibleCircle1 = c1 = Make("c1");
			// A second step zone at y 20, reached only by moving t there, with a 0.5 s delay
			// before the collapse.
			so = Add<L04_stepOnChecker>(Scene.Zone(Make("step", 0, 20)));
			so.platformParent = Make("pp"); Add<Animator>(so.platformParent);
			so.delay = 0.5f; so.camShake = true; so.camShakeStrength = 0.5f;
		});
		// Falling at 3 and the ram moving left do no harm, and health is asserted at 3 after both.
		Hit(t, 0, -3);
		Hit(ram, -1, 0);
		Assert.Equal(3, bp.platformHealth);
		// Falling at 4 takes one point, plays clip 1 and makes a dust clone; the ram moving right
		// then takes another point.
		Hit(t, 0, -4);
		Assert.Equal(2, bp.platformHealth);
		Assert.True(Played(mx, 1));
		Assert.NotNull(GameObject.Find("dust(Clone)"));
		Hit(ram, 1, 0);
		Assert.Equal(1, bp.platformHealth);
		Assert.False(Played(mx, 0));
		// The third damaging hit breaks the platform: clip 0 plays, MoveUp goes out, and the piece
		// turns dynamic on layer 12.
		Hit(t, 0, -4);
		Assert.True(Played(mx, 0));
		Assert.Equal(1, MoveUps(u));
		Assert.False(piece.isKinematic);
		Assert.Equal(12, piece.gameObject.layer);
		// c1 is still on and bp alive at 0.8 s. By 1 s c1 is off and bp is destroyed, which
		// Unity's == null reports.
		EngineHost.Run(0.8f);
		Assert.True(c1.activeSelf && bp != null);
		EngineHost.Run(0.2f);
		Assert.False(c1.activeSelf);
		Assert.True(bp == null);

		Animator pa = so.platformParent.GetComponent<Animator>();
		// Moved into the step zone, t starts the 0.5 s delay: nothing has happened at 0.4 s, and
		// at 0.6 s "collapse" is set, clip 2 plays and the camera is at z -70.
		t.transform.position = new Vector3(0, 20, 0);
		EngineHost.Run(0.4f);
		Assert.False(pa.GetBool("collapse"));
		Assert.False(Played(mx, 2));
		EngineHost.Run(0.2f);
		Assert.True(pa.GetBool("collapse"));
		Assert.True(Played(mx, 2));
		Assert.Equal(-70, cam.transform.position.z);
		// With the trigger cleared, one frame away followed by a 1 s stay gives no new collapse,
		// while 1.5 s away followed by a 0.6 s stay does.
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
	public void PlatformsMoveTurnAndDropOnTheirMessages()
	{
		A_B_Mover ab = null; L04_movePlatforms mp = null; L09_LockPlatforms lk = null; L05_stropMoving st = null;
		Rigidbody2D pl = null; L18_017_houpackaController h = null; L18_otocneKoloController k = null; AudioClip clip = new AudioClip();
		EngineHost.Build(() =>
		{
			ab = Add<A_B_Mover>(Make("ab")); Add<AudioSource>(ab.gameObject);
			// autostart moves ab from posA toward posB at 2 units a second.
			ab.posA = Make("A").transform; ab.posB = Make("B", 0, 1).transform; ab.moveSpeed = 2; ab.autostart = true;
			mp = Add<L04_movePlatforms>(Make("mp")); mp.posA = Make("A"); mp.posB = Make("B", 0, 1); mp.speed = 50;
			lk = Add<L09_LockPlatforms>(Make("lk")); lk.posAObject = Make("A"); lk.posBObject = Make("B", 0, 1); lk.speed = 50;
			st = Add<L05_stropMoving>(Make("st", 0, 3)); Add<AudioSource>(st.gameObject);
			// st starts at y 3 but is at posA, y 2, after two frames. audioClips holds a clip and
			// a null, and only the clip is expected to play.
			st.posA = Make("A", 0, 2); st.posB = Make("B", 0, 1); st.speed = 50; st.audioClips = new[] { clip, null };
			Add<L17_houpackaPlosina>((pl = Add<Rigidbody2D>(Make("pl"))).gameObject); pl.isKinematic = true;
			h = Add<L18_017_houpackaController>(Make("h")); Add<AudioSource>(h.gameObject); h.rotateSpeed = 750;
			k = Add<L18_otocneKoloController>(Make("k")); k.rotateSpeed = 4500;
		});
		EngineHost.Step(2);
		AudioSource ha = h.GetComponent<AudioSource>(), aa = ab.GetComponent<AudioSource>();
		Assert.Equal(2, Y(st), 3);
		// h rests at 15 degrees with its sound silent.
		Assert.Equal(15, Angle(h), 2);
		Assert.Equal(0, ha.volume);
		// One message each; a frame later h's sound is at full volume.
		mp.SendMessage("switchPositions"); lk.SendMessage("MoveObject"); st.SendMessage("ChangeTarget");
		pl.SendMessage("ReleasePlosina"); h.SendMessage("MoveHoupacka"); k.SendMessage("RotateWheel");
		EngineHost.Step();
		Assert.Equal(1, ha.volume);
		EngineHost.Step();
		// mp, lk and st have each reached their y 1 targets within two frames. h has turned to
		// 352, that is -8, and k a quarter turn to 90.
		Assert.Equal(3, Y(mp) + Y(lk) + Y(st), 3);
		Assert.Equal(new[] { clip }, st.GetComponent<AudioSource>().played);
		Assert.Equal(352, Angle(h), 2);
		Assert.Equal(90, Angle(k), 2);
		// ReleasePlosina waits: pl is still kinematic at first and dynamic by 0.3 s.
		Assert.True(pl.isKinematic);
		// ab's sound is silent at first, full at 0.8 s while moving, and silent again at 1.1 s,
		// once ab is at posB.
		Assert.Equal(0, aa.volume);
		EngineHost.Run(0.3f);
		Assert.False(pl.isKinematic);
		EngineHost.Run(0.5f);
		Assert.Equal(1, aa.volume);
		EngineHost.Run(0.3f);
		Assert.Equal(1, Y(ab), 3);
		Assert.Equal(0, aa.volume);
		// trigger sends ab back, and the second messages send mp and lk back. Three more
		// RotateWheel calls complete four quarter turns, so k's position and angle are both 0
		// again.
		ab.trigger = true;
		mp.SendMessage("switchPositions"); lk.SendMessage("MoveObject");
		for (int i = 0; i < 3; i++) k.RotateWheel();
		EngineHost.Run(0.6f);
		Assert.Equal(0, Y(ab) + Y(mp) + Y(lk), 3);
		Assert.Equal(0, k.position);
		Assert.Equal(0, Angle(k), 2);
		NoErrors();
	}

	/// <summary>
	/// Adds children posA, posB, ... at y 0, 1, ..., n-1, one per stop, then a "Tower" child at the
	/// origin whose height the test reads; the script sits on the parent with the AudioSource.
	/// </summary>
	static Transform Tower<T>(float x, int n) where T : Component
	{
		GameObject g = Make("tw", x);
		Add<AudioSource>(g); Add<T>(g);
		for (int i = 0; i < n; i++) Make("pos" + (char)('A' + i), 0, i, g);
		return Make("Tower", 0, 0, g).transform;
	}

	/// <summary>
	/// GameObject.Find returns one object with that name. Renaming it to "counted" lets the next
	/// call find another, so the loop counts them all and leaves them renamed.
	/// </summary>
	static int Count(string n)
	{
		int i = 0;
		for (GameObject g; (g = GameObject.Find(n)) != null; i++) g.name = "counted";
		return i;
	}

	[Fact]
	public void TimedPlatformsKeepTheirRhythm()
	{
		L02_VerticalMovPlatform v = null; Transform t4 = null, t3 = null, t2 = null; L18_otocnyBlokController b1 = null, b2 = null;
		Rigidbody2D r1 = null, r2 = null; L07_platformSpawner sp = null, sp2 = null;
		EngineHost.Build(() =>
		{
			v = Add<L02_VerticalMovPlatform>(Make("v")); Add<AudioSource>(v.gameObject);
			// v waits delay = 1 s at each end, and its particles are expected to play while it is
			// at posB.
			v.posA = Make("A").transform; v.posB = Make("B", 0, 2).transform; v.speed = 50; v.delay = 1;
			v.particles = Add<ParticleSystem>(Make("ps"));
			t4 = Tower<L08_movingTower>(1, 4); t3 = Tower<L08_movingTower2>(2, 3); t2 = Tower<L08_movingTower3>(3, 2);
			b1 = Add<L18_otocnyBlokController>(Make("b1")); b1.turnSpeed = 50;
			// With startArmed false, b2 runs out of phase with b1: 90 against 0 at 1.3 s, and 180
			// against 90 at 5.5 s.
			b2 = Add<L18_otocnyBlokController>(Make("b2")); b2.turnSpeed = 50; b2.startArmed = false;
			r1 = Add<Rigidbody2D>(Make("r1")); Add<_010_KolotocController>(r1.gameObject).rotateSpeed = 90;
			// With directionRight false, the angular velocity is -90 instead of 90.
			r2 = Add<Rigidbody2D>(Make("r2")); _010_KolotocController k = Add<_010_KolotocController>(r2.gameObject); k.rotateSpeed = 90; k.directionRight = false;
			Transform pf = EngineHost.Prefab("pf", g => Add<L07_platformMover>(g)).transform;
			sp = Add<L07_platformSpawner>(Make("sp")); sp.spawnPoint = Make("spawn", 0, 7);
			// Both kinds of platform use the same prefab, on a fixed 0.5 s timer.
			sp.L07_movingPlatformPrefab = sp.L07_movingPlatform2Prefab = pf; sp.randomTimer = false; sp.Timer = 0.5f;
			sp2 = Add<L07_platformSpawner>(Make("sp2")); sp2.spawnPoint = Make("spawn", 0, 7);
			sp2.L07_movingPlatformPrefab = sp2.L07_movingPlatform2Prefab = EngineHost.Prefab("pf2", g => { }).transform;
			// Counters start at close 3 and far 2. They are asserted at close 4 and far 0 after
			// 0.2 s, and at 0 and 1 after 0.8 s.
			sp2.randomTimer = false; sp2.twoRandomValues = true; sp2.Timer = 0.1f; sp2.twoTimerValues = new Vector2(0.5f, 5);
			sp2.closePlatfCount = 3; sp2.farPlatgCount = 2;
		});
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { 4, 0 }, new[] { sp2.closePlatfCount, sp2.farPlatgCount });
		EngineHost.Run(0.6f);
		Assert.Equal(new[] { 0, 1 }, new[] { sp2.closePlatfCount, sp2.farPlatgCount });
		GameObject c = GameObject.Find("pf(Clone)");
		// The first platform spawned at (0, 7) has moved right to between 0.2 and 0.35 by 0.8 s,
		// with y still 7.
		Assert.InRange(c.transform.position.x, 0.2f, 0.35f);
		Assert.Equal(7, Y(c), 3);
		EngineHost.Run(0.5f);
		// By 1.3 s each spawner has made two clones. Count renames them, so their clone names no
		// longer find them afterwards.
		Assert.Equal(2, Count("pf(Clone)"));
		Assert.Equal(2, Count("pf2(Clone)"));
		Assert.Equal(0, Y(v), 3);
		// At 1.3 s v is back at 0 and each tower's Tower child is at y 1.
		Assert.Equal(new[] { 1f, 1, 1 }, new[] { Y(t4), Y(t3), Y(t2) });
		Assert.Equal(0, Angle(b1), 2);
		Assert.Equal(90, Angle(b2), 2);
		Assert.Equal(90, r1.angularVelocity);
		Assert.Equal(-90, r2.angularVelocity);
		// By 2.5 s v is at posB, y 2, with particles on. At 3.5 s it is back at 0, the towers'
		// heights are 3, 0 and 1, and the first tower has played three clips.
		EngineHost.Run(1.2f);
		Assert.Equal(2, Y(v), 3);
		Assert.True(v.particles.isPlaying);
		EngineHost.Run(1);
		Assert.Equal(0, Y(v), 3);
		Assert.Equal(new[] { 3f, 0, 1 }, new[] { Y(t4), Y(t3), Y(t2) });
		Assert.Equal(3, t4.parent.GetComponent<AudioSource>().played.Count);
		EngineHost.Run(2);
		Assert.Equal(90, Angle(b1), 2);
		Assert.Equal(180, Angle(b2), 2);
		NoErrors();
	}

	[Fact]
	public void RespawnersReplaceTheirPlatforms()
	{
		L08_collapsingPlatformsSpawner c = null; L11_swingPtfRespawn s = null; GameObject old = null; Transform par = null;
		EngineHost.Build(() =>
		{
			c = Add<L08_collapsingPlatformsSpawner>(Make("cs"));
			c.parent = Make("par"); par = c.parent.transform;
			for (int i = 1; i < 10; i++)
			{
				// Sets the spawner's prefab fields platform01 to platform09 and the matching
				// posPlatform fields by name; position i is at x = i.
				typeof(L08_collapsingPlatformsSpawner).GetField("platform0" + i).SetValue(c, EngineHost.Prefab("Platform_Collapsing0" + i, g => Add<BoxCollider2D>(g)));
				typeof(L08_collapsingPlatformsSpawner).GetField("posPlatform0" + i).SetValue(c, Make("p", i));
			}
			s = Add<L11_swingPtfRespawn>(Make("sw", 0, 5));
			old = Make("Ropeplatform02", 0, 0, s.gameObject);
			s.swingPlatformPrefab = EngineHost.Prefab("swing", g => { });
			s.position = new Vector3(1, -2, 0);
		});
		// No platforms exist at 1.4 s; by 1.6 s all nine are under par, the ninth at x 9.
		EngineHost.Run(1.4f);
		Assert.Empty(par.GetComponentsInChildren<BoxCollider2D>(true));
		EngineHost.Run(0.2f);
		BoxCollider2D[] first = par.GetComponentsInChildren<BoxCollider2D>(true);
		Assert.Equal(9, first.Length);
		Assert.Equal(9, first[8].transform.position.x, 3);
		// RespawnPlatforms makes nine new platforms within 1.1 s and destroys the old ones, which
		// then compare equal to null.
		c.RespawnPlatforms();
		EngineHost.Run(1.1f);
		Assert.Equal(9, par.GetComponentsInChildren<BoxCollider2D>(true).Length);
		Assert.True(first[0] == null);
		// respawnTrigger destroys the old Ropeplatform02 child and places a clone at the spawner's
		// position plus position: (0, 5) + (1, -2) = (1, 3).
		s.respawnTrigger = true; EngineHost.Step();
		GameObject n = GameObject.Find("swing(Clone)");
		Assert.True(old == null);
		Assert.Equal(new Vector3(1, 3, 0), n.transform.position);
		// RespawnSwingPlatform destroys the current clone.
		s.SendMessage("RespawnSwingPlatform"); EngineHost.Step();
		Assert.True(n == null);
		NoErrors();
	}

	[Fact]
	public void TobyHittingTheRopeThreeTimesDropsItsCog()
	{
		L04_animatedRope r = null; Rigidbody2D cog = null; GameObject push = null;
		EngineHost.Build(() =>
		{
			// toby stands 1.5 units left of the rope zone.
			Scene.Level(-1.5f);
			r = Add<L04_animatedRope>(Scene.Zone(Make("rope")));
			r.AnimatedSwingRope = Add<Animator>(r.gameObject);
			// The cog hangs kinematic under the rope, with its collider off and an inactive
			// isPushingCollider child.
			r.cog = cog = Add<Rigidbody2D>(Make("cog", 0, 3, r.gameObject)); cog.isKinematic = true;
			Add<CircleCollider2D>(cog.gameObject).enabled = false;
			(push = Make("isPushingCollider", 0, 0, cog.gameObject)).SetActive(false);
		});
		// Each round walks right for 40 frames, left for 40 and waits 50. The cog is still held at
		// the start of every round, so it drops only after the fourth.
		for (int i = 0; i < 4; i++)
		{
			Assert.True(cog.isKinematic);
			Scene.Hold(KeyCode.RightArrow, 40); Scene.Hold(KeyCode.LeftArrow, 40); EngineHost.Step(50);
		}
		// Once dropped, the cog is dynamic and unparented, with its collider and pushing child on,
		// and the rope's "swing" flag is set.
		Assert.False(cog.isKinematic);
		Assert.Null(cog.transform.parent);
		Assert.True(cog.GetComponent<CircleCollider2D>().enabled);
		Assert.True(push.activeSelf);
		Assert.True(r.AnimatedSwingRope.GetBool("swing"));
		NoErrors();
	}

	[Fact]
	public void SpawnedCogsRaiseTheWaterAndTheDrainLowersIt()
	{
		CogSpawnController m = null; L05_TriggerCogWater w = null; L04_waterHladinaController h = null;
		EngineHost.Build(() =>
		{
			// Prefab clones are tagged "cog" and fall at 20 units a second.
			Transform pf = EngineHost.Prefab("cog", g => { g.tag = "cog"; Add<CircleCollider2D>(g); Add<Rigidbody2D>(g).velocity = new Vector2(0, -20); }).transform;
			CogSpawnController a = Add<CogSpawnController>(Make("auto")); Add<AudioSource>(a.gameObject);
			// The automatic spawner has a spawnDelay of 3 s; m uses 2 s and is set off by its
			// trigger below.
			a.cog_PF = pf; a.spawnPosition = Make("sp", 0, 3).transform; a.spawnDelay = 3;
			m = Add<CogSpawnController>(Make("man")); m.cog_PF = pf; m.spawnPosition = a.spawnPosition; m.spawnDelay = 2;
			// The water zone at the origin catches falling cogs and is expected to rise 0.2 for
			// each one.
			w = Add<L05_TriggerCogWater>(Scene.Zone(Make("water")));
			Add<BoxCollider2D>(Make("box", 0, -5));
			GameObject lake = Make("lake", 9);
			Make("posA", 0, 0, lake); Make("posB", 0, -1, lake);
			h = Add<L04_waterHladinaController>(Make("surface", 0, 0, lake)); Add<AudioSource>(h.gameObject); h.moveSpeed = 1;
		});
		EngineHost.Step();
		m.trigger = true;
		// After m is triggered, the water is at 0.2 by 0.5 s, 0.4 by 5.3 s, still 0.4 at 7.8 s and
		// 0.6 by 8.3 s.
		EngineHost.Run(0.5f);
		Assert.Equal(0.2f, Y(w), 3);
		EngineHost.Run(4.8f);
		Assert.Equal(0.4f, Y(w), 3);
		EngineHost.Run(2.5f);
		Assert.Equal(0.4f, Y(w), 3);
		EngineHost.Run(0.5f);
		Assert.Equal(0.6f, Y(w), 3);
		// The surface drains from posA (0) toward posB (-1) at 1 unit a second: at -0.5 after 0.5
		// s with its sound playing, and at -1 after 1 s more.
		h.trigger = true;
		EngineHost.Run(0.5f);
		Assert.Equal(-0.5f, Y(h), 2);
		Assert.True(h.GetComponent<AudioSource>().isPlaying);
		EngineHost.Run(1);
		Assert.Equal(-1, Y(h), 3);
		NoErrors();
	}
}
