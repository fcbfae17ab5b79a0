/*
 * Drives scripted level behaviour through the EngineHost simulation. Each test builds a small
 * scene inside an EngineHost.Build callback, moves Toby or another object with At, advances time
 * with Run or Step, and then checks animator parameters, played clips, camera state, PlayerPrefs,
 * the log and loaded level names. The fields toby, gm and cam are filled by Level(), so a test
 * must call it inside its Build callback before anything reads them. Cutscene, End, Creature and
 * Gui assemble larger fixtures that several tests share. Every test but the last ends with
 * NoErrors.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level events, sound, rescue, achievements and leaving a level.</summary>
public class LevelEventTests : EngineTest
{
	/// <summary>
	/// Set by Level(). Tests read its enabled flag, transform, maxSpeed and skeleton Animator to
	/// see when scripts take or return control.
	/// </summary>
	PlayerControllerTouchLayer toby;
	/// <summary>
	/// Filled by Level() from Scene.GM(). Cutscene later reads its Fading component, so Level must
	/// run first.
	/// </summary>
	GameObject gm;
	/// <summary>
	/// Main camera from Level(). Shaking reads its z position, and several tests assert its
	/// orthographicSize.
	/// </summary>
	Camera cam;

	/// <summary>
	/// Builds the shared base scene and fills the three fields. It must run inside a Build
	/// callback, before Cutscene or any wiring that reads toby, gm or cam.
	/// </summary>
	void Level()
	{
		gm = Scene.GM();
		cam = Scene.MainCamera();
		cam.GetComponent<cameraSizer>().sizeSpeed = 1;
		Scene.Ground(0, -1);
		toby = Scene.Toby(gm);
	}
	/// <summary>
	/// Places a named object at (x, y) and passes it through Scene.Zone. The generic overload below
	/// also adds component T and returns it, so one line can both build and configure a zone.
	/// </summary>
	static GameObject Zone(string n, float x, float y = 0) { return Scene.Zone(Scene.Make(n, x, y)); }
	static T Zone<T>(string n, float x, float y = 0) where T : Component { return Zone(n, x, y).AddComponent<T>(); }
	static Animator AddAnimator(string n, float x = 0, float y = 0, Transform p = null) { return Scene.Add<Animator>(n, x, y, p); }
	/// <summary>
	/// Returns the AudioSource already on the object, or adds one. Calling it once in Build and
	/// again in an assert therefore gives the same source whose played list and volume are checked.
	/// </summary>
	static AudioSource Audio(Component c) { return c.GetComponent<AudioSource>() ?? c.gameObject.AddComponent<AudioSource>(); }
	/// <summary>
	/// Makes n separate clip instances so a test can tell by index which one was played. For
	/// example, the cart test tells clips[6] on entering from clips[7] on stepping out.
	/// </summary>
	static AudioClip[] Clips(int n) { return Enumerable.Range(0, n).Select(i => new AudioClip()).ToArray(); }
	/// <summary>
	/// Creates an object and deactivates it at once, so a test can later assert that a script
	/// switched it on.
	/// </summary>
	static GameObject Off(string n) { GameObject g = Scene.Make(n); g.SetActive(false); return g; }
	static GameObject Evil(string n, float x, float y, Transform p = null)
	{
		GameObject e = Scene.Make(n, x, y, p);
		AddAnimator("skeleton", 0, 0, e.transform);
		e.AddComponent<Rigidbody2D>();
		return e;
	}
	/// <summary>
	/// Teleports the component's transform and advances one step, so trigger handling sees the
	/// move. Two At calls in a row are how tests leave a zone and enter it again.
	/// </summary>
	static void At(Component c, float x, float y = 0) { c.transform.position = new Vector3(x, y, 0); EngineHost.Step(); }
	static void Run(float s) { EngineHost.Run(s); }
	/// <summary>
	/// Treats a camera z of exactly -70 as the sign that a camera shake is running.
	/// </summary>
	static bool Shaking(Camera c) { return c.transform.position.z == -70; }
	/// <summary>
	/// Counts only log lines equal to s, so "run first cutscene" must appear exactly, not as part
	/// of a longer line.
	/// </summary>
	static int Logged(string s) { return EngineHost.Log.Count(l => l == s); }
	/// <summary>
	/// Compares only x and y within 0.05 but requires z to match exactly. The failure message
	/// prints both x,y pairs.
	/// </summary>
	static void Near(Vector3 e, Vector3 a) { Assert.True(Vector2.Distance(e, a) < 0.05f && e.z == a.z, e.x + "," + e.y + " != " + a.x + "," + a.y); }

	[Fact]
	public void TobyReachesTheMenuAndTheTitleTakesOver()
	{
		GameObject logo = null, buttons = null, touch = null;
		Transform target = null;
		EngineHost.Build(() =>
		{
			Level();
			target = toby.transform.Find("cameraTobyFollowObject");
			target.gameObject.AddComponent<cameraTobyPositioning>().toby = toby.gameObject;
			L00_menuStarter m = Zone<L00_menuStarter>("menu", 2);
			Scene.Make("cameraToFollowNewTarget", 3, 2, m.transform);
			m.LogoAndButton = buttons = Off("logoAndButtons");
			m.Logo = logo = Off("logo");
			m.touchControls = touch = Scene.Make("touchControls");
			m.cameraToChangeSize = cam.gameObject;
		});
		// Before Toby reaches the menu zone at x = 2, he keeps control and the logo stays hidden.
		Run(0.5f);
		Assert.True(toby.enabled && !logo.activeSelf);
		// Touching the menu takes control from Toby and shows the logo and buttons. It also hides
		// the touch controls, sets the camera size to 4 and zeroes the skeleton's Speed float.
		At(toby, 2);
		Assert.False(toby.enabled);
		Assert.True(logo.activeSelf && buttons.activeSelf && !touch.activeSelf);
		Assert.Equal(4, cam.orthographicSize);
		Assert.Equal(0, toby.skeleton.GetComponent<Animator>().GetFloat("Speed"));
		Run(2);
		// The follow target must be at (5, 2) within 0.05 after two seconds. Three seconds later
		// it has moved off that exact point, but it stays within 0.1 of it.
		Near(new Vector3(5, 2, 0), target.position);
		Run(3);
		Vector3 p = target.position;
		Assert.NotEqual(new Vector3(5, 2, 0), p);
		Assert.InRange(p.x, 4.9f, 5.1f);
		Assert.InRange(p.y, 1.9f, 2.1f);
		NoErrors();
	}

	[Fact]
	public void TobyWalksPastTheLevelOneAndTwoCreatures()
	{
		Animator mole = null, bug = null, mole2 = null, plant = null;
		AudioClip run = new AudioClip();
		L02_carnivoreTriggerAttack c = null;
		EngineHost.Build(() =>
		{
			Level();
			(mole = Zone<Animator>("mole", 1)).gameObject.AddComponent<L01_mole>();
			Audio(bug = Zone<Animator>("bugFlower", 2)).gameObject.AddComponent<L01_bugFlower>();
			Audio(mole2 = Zone<Animator>("mole2", 3)).loop = true;
			mole2.gameObject.AddComponent<L02_mole02Controller>().moleRun = run;
			Audio(c = Zone<L02_carnivoreTriggerAttack>("carnivore", 4));
			c.carnivoreAnimator = plant = AddAnimator("plant");
			c.camShake = true; c.camShakeDelay = 1; c.camShakeStrength = 0.1f;
			Zone<L02_carnivoreTobyMoveAway>("mouth", 5);
		});
		// Holding right for 3.5 s walks Toby through the zones placed at x = 1 to 5, so every
		// creature below must have reacted by then.
		EngineHost.Press(KeyCode.RightArrow);
		Run(3.5f);
		Assert.True(mole.GetBool("moleJump") && bug.GetBool("bugsFly") && Audio(bug).isPlaying);
		// mole2's source, which was set to loop, must end up not looping and playing the moleRun
		// clip.
		Assert.True(mole2.GetBool("runAway") && Audio(mole2).isPlaying && !Audio(mole2).loop);
		Assert.Equal(run, Audio(mole2).clip);
		// The carnivore's attack bool is set at once, but its sound only starts in the next two
		// seconds, together with the shake configured by camShakeDelay 1.
		Assert.True(plant.GetBool("attack") && !Audio(c).isPlaying);
		Run(2);
		Assert.True(Audio(c).isPlaying && Shaking(cam));
		// After passing the mouth zone at x = 5, Toby must stand at y = 100.
		Assert.Equal(100, toby.transform.position.y);
		NoErrors();
	}

	[Fact]
	public void TheNestFallsAfterFourSpacedHitsAndTheCarnivoreFallsSilentAfterTheMole()
	{
		L02_hnizdo n = null;
		Animator nest = null, m3 = null, plant = null;
		AudioClip squeak = new AudioClip();
		L02_carnivoreTriggerAttack c = null;
		Collider2D mole = null;
		EngineHost.Build(() =>
		{
			Level();
			Audio(n = Zone<L02_hnizdo>("nest", 0, 5));
			nest = (n.L01_Hnizdo = Scene.Make("nestBody")).AddComponent<Animator>();
			L02_mole03Controller m = Scene.Add<L02_mole03Controller>("mole3", 0, 20);
			m3 = m.gameObject.AddComponent<Animator>();
			Audio(m).clip = new AudioClip();
			m.squeek = squeak;
			n.gameobjects = new[] { m.gameObject, m.gameObject };
			n.messages = new[] { "RunAnimation", "PlaySqueekSound" };
			n.messageDelay = 1;
			Audio(c = Zone<L02_carnivoreTriggerAttack>("carnivore", 10, 5));
			c.carnivoreAnimator = plant = AddAnimator("plant");
			mole = Scene.Add<BoxCollider2D>("mole_body", 30, 30);
		});
		// A first touch and leave must not yet set the nest's touch bool.
		At(toby, 0, 5);
		At(toby, 50, 50);
		Assert.False(nest.GetBool("touch"));
		// The loop waits 1.9, 1.9, 0, 1.9 and 1.9 s before each touch. The expected lives are 3,
		// 2, 2, 1, 0, so the zero-wait touch at i = 2 does not count; hits must be spaced in time
		// to lower the count.
		for (int i = 0; i < 5; i++)
		{
			Run(i == 2 ? 0 : 1.9f);
			At(toby, 0, 5);
			At(toby, 50, 50);
			Assert.Equal(new[] { 3, 2, 2, 1, 0 }[i], n.lives);
		}
		// At zero lives the nest falls and plays its sound, and its own BoxCollider2D is disabled.
		// The messages to the mole are not yet delivered, because messageDelay is 1.
		Assert.True(nest.GetBool("touch") && nest.GetBool("fall") && Audio(n).isPlaying);
		Assert.False(n.GetComponent<BoxCollider2D>().enabled || m3.GetBool("run"));
		// By 1.7 s the mole runs, the camera shakes and the mole's source holds the squeak clip,
		// which means both messages arrived.
		Run(1.7f);
		Assert.True(m3.GetBool("run") && Shaking(cam));
		Assert.Equal(squeak, Audio(m3).clip);

		// The mole body entering the carnivore zone makes it attack and play its sound once. After
		// ResetTrigger, Toby entering sets the attack again, but no second sound is played.
		At(mole, 10, 5);
		Run(1);
		Assert.True(plant.GetBool("attack"));
		Assert.Single(Audio(c).played);
		plant.ResetTrigger("attack");
		At(toby, 10, 5);
		Run(1);
		Assert.True(plant.GetBool("attack"));
		Assert.Single(Audio(c).played);
		NoErrors();
	}

	[Fact]
	public void DesertWormsJumpAndTheSandstormBlowsThenCalms()
	{
		Animator worm = null, big = null;
		L07_sandWormTrigger w = null;
		L07_bigSandWorm b = null;
		L07_sandStormSpawner s = null;
		GameObject storms = null;
		EngineHost.Build(() =>
		{
			Level();
			Audio(w = Zone<L07_sandWormTrigger>("wormZone", 2));
			w.sandWorm = (worm = AddAnimator("worm", 2, 3)).gameObject;
			Audio(b = Scene.Add<L07_bigSandWorm>("bigWorm", 0, 10));
			big = b.gameObject.AddComponent<Animator>();
			b.startDelay = 3;
			b.particleJump = Scene.Add<ParticleSystem>("dust");
			storms = Scene.Make("sandStorm");
			Audio(s = Scene.Add<L07_sandStormSpawner>("spawner", 0, 8));
			s.windDelay = 1; s.windTime = 2; s.Delay = 5;
			s.stormPrefab = EngineHost.Prefab("storm", g => g.AddComponent<L07_sandStormParent>()).transform;
		});
		// Two frames in, the spawner has already created a storm, parented under the sandStorm
		// object, and Toby reports isOnSwingPlatform.
		EngineHost.Step(2);
		L07_sandStormParent storm = Object.FindObjectOfType<L07_sandStormParent>();
		Assert.Equal(storms.transform, storm.transform.parent);
		Assert.True(toby.isOnSwingPlatform);
		// The small worm jumps between 0.3 and 0.6 s after Toby enters its zone at x = 2, and
		// plays its sound.
		At(toby, 2);
		Run(0.3f);
		Assert.False(worm.GetBool("SandCreatureJump"));
		Run(0.3f);
		Assert.True(worm.GetBool("SandCreatureJump") && Audio(w).isPlaying);
		// About 1.1 s in (windDelay 1), the wind is blowing: gravity gains x = -3 and the
		// spawner's volume is 0.8. Two seconds later (windTime 2), both are back at normal, and
		// the big worm, with startDelay 3, has jumped with sound.
		Run(0.5f);
		Assert.Equal(new Vector2(-3, -9.81f), Physics2D.gravity);
		Assert.Equal(0.8f, Audio(s).volume);
		Assert.False(big.GetBool("jump"));
		Run(2);
		Assert.Equal(new Vector2(0, -9.81f), Physics2D.gravity);
		Assert.Equal(0, Audio(s).volume);
		Assert.True(big.GetBool("jump") && Audio(b).isPlaying);
		// The PlayPartJump message must start the dust particle system.
		b.SendMessage("PlayPartJump");
		Assert.True(b.particleJump.isPlaying);
		// DestroyStorm removes the current storm within one step, and a new storm must exist again
		// within two seconds.
		storm.SendMessage("DestroyStorm");
		EngineHost.Step();
		Assert.Null(Object.FindObjectOfType<L07_sandStormParent>());
		Run(2);
		Assert.NotNull(Object.FindObjectOfType<L07_sandStormParent>());
		NoErrors();
	}

	[Fact]
	public void TheCreatureTurnsAtASwitcherAndIgnoresAnotherForTwoSeconds()
	{
		L06_creatureMoving c = null;
		EngineHost.Build(() =>
		{
			c = Scene.Add<L06_creatureMoving>("creature");
			c.gameObject.AddComponent<BoxCollider2D>();
			c.gameObject.AddComponent<Rigidbody2D>();
			// The creature has a huge speed and minSpeed -3. Switchers stand at x = 2, -1.5 and
			// -7.
			c.speed = 10000; c.minSpeed = -3;
			foreach (float x in new[] { 2, -1.5f, -7 }) Zone("MoveSwitcher", x);
		});
		// The creature must face left (direction -1, x scale -1) at 0.5 s. At 1.5 s it is still
		// going left past the switcher at -1.5, because it ignores that switcher during its
		// two-second window. By 3.2 s it has turned right, with the scale flipped back.
		Run(0.5f);
		Assert.Equal(-1, c.direction);
		Assert.Equal(-1, c.transform.localScale.x);
		Run(1);
		Assert.Equal(-1, c.direction);
		Assert.True(c.transform.position.x < -1.5f);
		Run(1.7f);
		Assert.Equal(1, c.direction);
		Assert.Equal(1, c.transform.localScale.x);
		NoErrors();
	}

	[Fact]
	public void TheBigWormTakesTheKeyAndThePitShadowFadesWhileTobyIsIn()
	{
		GameObject key = null, sw = null;
		SpriteRenderer sh = null;
		EngineHost.Build(() =>
		{
			Level();
			L08_bigWormDestrKeyRemove w = Zone<L08_bigWormDestrKeyRemove>("bigWorm", 2);
			w.key = key = Scene.Make("key");
			w.switchKey = sw = Off("switchKey");
			sh = Scene.Add<SpriteRenderer>("shadow");
			sh.material.color = new Color(0.2f, 0.3f, 0.4f, 1);
			Zone<L08_pitShadowFade>("pit", 5).shadow = sh.gameObject;
		});
		// Entering the worm zone hides the key at once. The switch key appears between 1.9 and 2.1
		// s, and after it is hidden again, leaving and re-entering brings back neither the switch
		// key nor the key.
		At(toby, 2);
		Assert.False(key.activeSelf);
		Run(1.9f);
		Assert.False(sw.activeSelf);
		Run(0.2f);
		Assert.True(sw.activeSelf);
		sw.SetActive(false);
		At(toby, 0);
		At(toby, 2);
		Run(2.5f);
		Assert.False(sw.activeSelf || key.activeSelf);

		// A short stay in the pit followed by leaving brings the shadow alpha back to 1. Three
		// seconds inside fade it to 0, while red, green and blue keep the values set in Build.
		At(toby, 5);
		Run(0.4f);
		At(toby, 0);
		Run(2);
		Assert.Equal(1, sh.material.color.a, 3);
		At(toby, 5);
		Run(3);
		Assert.Equal(0, sh.material.color.a, 2);
		Assert.Equal(new Color(0.2f, 0.3f, 0.4f, sh.material.color.a), sh.material.color);
		NoErrors();
	}

	[Fact]
	public void TheAvalancheRunsFromItsTriggerSpeedsUpAndStopsAtTheEnd()
	{
		L10_avalancheMover02 a = null;
		L10_blueBg bg = null;
		L10_avalancheMove m = null;
		L04_gateOpen gate = null;
		EngineHost.Build(() =>
		{
			Level();
			Audio(a = Scene.Add<L10_avalancheMover02>("Avalanche", -8, 10)).gameObject.AddComponent<BoxCollider2D>();
			a.camShakeDelay = 1; a.camShakeStrength = 0.1f;
			Zone<L10_RunAvalTrigger>("run", 2).aval = a;
			L10_avalancheSpeedSetter s = Zone<L10_avalancheSpeedSetter>("speedUp", -5, 10);
			s.Avalanche = a; s.newSpeed = 3;
			(bg = Scene.Add<L10_blueBg>("blueBg")).gameObject.AddComponent<SpriteRenderer>();
			L10_StopAvalTrigger st = Zone<L10_StopAvalTrigger>("stop", 6);
			st.aval = a; st.objects = new[] { bg.gameObject }; st.messages = new[] { "Fade" };
			(gate = Scene.Add<L04_gateOpen>("gate", 0, -20)).isGateOpen = true;
			Audio(m = Scene.Add<L10_avalancheMove>("avalanche2", 0, 20));
			m.gate = gate;
		});
		// The avalanche must stay at x = -8 until Toby enters the run trigger. Entering starts it,
		// its sound and the camera shake.
		Run(0.5f);
		Assert.Equal(-8, a.transform.position.x);
		At(toby, 2);
		Assert.True(a.runAvalanche && Audio(a).isPlaying && Shaking(cam));
		// After 2.5 s it has passed the speed setter at x = -5 and taken newSpeed 3. Re-entering
		// the run trigger does not play the sound a second time.
		Run(2.5f);
		Assert.Equal(3, a.avalancheSpeed);
		At(toby, 0);
		At(toby, 2);
		Assert.Single(Audio(a).played);
		// The stop trigger sends Fade to the blue background. The avalanche still runs at 1.4 s,
		// has stopped with its sound by 1.6 s, and then keeps the same x.
		At(toby, 6);
		Assert.True(bg.fade && bg.isVisible);
		Run(1.4f);
		Assert.True(a.runAvalanche);
		Run(0.2f);
		Assert.False(a.runAvalanche || Audio(a).isPlaying);
		float x = a.transform.position.x;
		Run(1.6f);
		Assert.Equal(x, a.transform.position.x);
		// Once the fade is done, the background's alpha is about 0.5 and its red channel is below
		// 0.1.
		Assert.False(bg.fade);
		Color blue = bg.GetComponent<SpriteRenderer>().color;
		Assert.Equal(0.5f, blue.a, 1);
		Assert.True(blue.r < 0.1f);
		// MoveAvalBackToPosX(-8) must return the avalanche to x = -8 within 1.6 s.
		a.MoveAvalBackToPosX(-8);
		Run(1.6f);
		Assert.Equal(-8, a.transform.position.x);

		// The second avalanche waits even though the gate starts open. OpenGate starts it with
		// sound, and one second later it is near x = 1.
		Assert.False(m.runAvalanche);
		gate.OpenGate();
		Run(1);
		Assert.True(m.runAvalanche && Audio(m).isPlaying);
		Assert.InRange(m.transform.position.x, 0.9f, 1.1f);
		NoErrors();
	}

	[Fact]
	public void TobyRidesTheMineCartBrakesAndStepsOut()
	{
		L16_cartController c = null;
		Rigidbody2D rb = null, w1 = null;
		ParticleEmitter sp = null;
		AudioSource brake = null, main = null;
		Camera2DFollow f = null;
		AudioClip[] clips = Clips(8);
		EngineHost.Build(() =>
		{
			Level();
			f = cam.gameObject.AddComponent<Camera2DFollow>();
			c = Scene.Add<L16_cartController>("vozik", 2);
			rb = c.gameObject.AddComponent<Rigidbody2D>();
			c.mainCamera = f; c.toby = toby.gameObject; c.brakeForce = 5;
			c.stepOutPosition = Scene.Make("out", 20).transform;
			c.wheel1 = w1 = Scene.Add<Rigidbody2D>("w1");
			c.wheel2 = Scene.Add<Rigidbody2D>("w2");
			c.sparks1 = sp = Scene.Add<ParticleEmitter>("s1");
			c.sparks2 = Scene.Add<ParticleEmitter>("s2");
			main = Audio(c._mainAudioPlayer = Scene.Add<MainAudioPlayer>("mainAudio"));
			c._mainAudioPlayer.audioClips = clips;
			brake = Audio(c._brakeSoundPlayer = Scene.Add<L16_brakeSoundPlayer>("brake"));
			Zone<L16_stepIntoChecker>("in", 1).mineCart = c;
			Zone<L16_IsBreakingAllowed>("brakeZone", 8).cartController = c;
			L16_stepOutOfAtTheEnd e = Zone<L16_stepOutOfAtTheEnd>("end", 12);
			e.stepOutPosition = c.stepOutPosition; e.newPos = new Vector2(25, 0);
		});
		// Five frames holding right carry Toby into the step-in zone at x = 1. He becomes a child
		// of the cart at local (-0.96, 0), loses control and turns kinematic, the camera follows
		// the cart, and the main player's last clip is clips[6].
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.Step(5);
		EngineHost.Release(KeyCode.RightArrow);
		Assert.Equal(c.transform, toby.transform.parent);
		Near(new Vector3(-0.96f, 0, 0), toby.transform.localPosition);
		Assert.True(!toby.enabled && toby.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(c.transform, f.target);
		Assert.Equal(clips[6], main.played.Last());
		// With the cart moving at 2 and the brake axis held, braking is still refused at 2.5 s but
		// allowed by 3.2 s, once the brake zone at x = 8 is reached. Sparks then emit, the brake
		// volume is 1 and the wheel's angular drag equals brakeForce 5.
		rb.velocity = new Vector2(2, 0);
		EngineHost.SetAxis("Horizontal", -1);
		Run(2.5f);
		Assert.False(c.isBreakingAllowed || sp.emit);
		Assert.Equal(0, brake.volume);
		Run(0.7f);
		Assert.True(c.isBreakingAllowed && sp.emit);
		Assert.Equal(1, brake.volume);
		Assert.Equal(5, w1.angularDrag);
		// At speed 0.3 the sparks stop but the drag stays. Releasing the axis then drops both the
		// brake volume and the drag to 0.
		rb.velocity = new Vector2(0.3f, 0);
		EngineHost.Step(2);
		Assert.False(sp.emit);
		Assert.Equal(5, w1.angularDrag);
		EngineHost.SetAxis("Horizontal", 0);
		EngineHost.Step(2);
		Assert.Equal(0, brake.volume);
		Assert.Equal(0, w1.angularDrag);
		// The first Space is pressed before the cart is stopped and leaves Toby in. After the
		// velocity is zeroed, Space puts him at the end zone's newPos (25, 0) rather than the x =
		// 20 step-out point. It also restores control and the Toby follow target and plays
		// clips[7].
		rb.velocity = new Vector2(2, 0);
		Run(2.5f);
		Scene.Tap(KeyCode.Space);
		Assert.True(c.isPlayerInCart);
		rb.velocity = Vector2.zero;
		EngineHost.Step(2);
		Scene.Tap(KeyCode.Space);
		Assert.False(c.isPlayerInCart);
		Assert.Null(toby.transform.parent);
		Near(new Vector3(25, 0, 0), toby.transform.position);
		Assert.True(toby.enabled && !toby.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(toby.transform.Find("cameraTobyFollowObject"), f.target);
		Assert.Equal(clips[7], main.played.Last());
		NoErrors();
	}

	[Fact]
	public void CartTriggersFireOnceAndTheRailSoundFollowsTobyOrTheCart()
	{
		AudioSource rail = null, bell = null;
		EngineHost.Build(() =>
		{
			Level();
			L16_StepOutOfTheCartTrigger o = Zone<L16_StepOutOfTheCartTrigger>("exitZone", 5);
			o.delay = 1; o.messageToSend = "PlaySound";
			(bell = Audio(Scene.Add<L16_brakeSoundPlayer>("bell"))).volume = 0;
			o.objectToSendMessage = bell.gameObject;
			L16_audioVolumeDistanceMineCart v = Scene.Add<L16_audioVolumeDistanceMineCart>("rail", 2, 10);
			rail = Audio(v);
			v.toby = toby.gameObject;
			v.vozik = Scene.Make("vozik", 4.5f, 10);
		});
		// The rail source's volume depends on where Toby stands: 0.6 at (2, 8), 0.7 at (2, 10),
		// and 0.5 once Toby is inactive.
		At(toby, 2, 8);
		Assert.Equal(0.6f, rail.volume, 4);
		At(toby, 2, 10);
		Assert.Equal(0.7f, rail.volume, 4);
		// The exit trigger sends PlaySound to the bell after delay 1, so the bell's volume goes
		// from 0 to 1 between 0.9 and 1.1 s. After a reset, a second entry changes nothing.
		At(toby, 5);
		Run(0.9f);
		Assert.Equal(0, bell.volume);
		Run(0.2f);
		Assert.Equal(1, bell.volume);
		bell.volume = 0;
		At(toby, 0);
		At(toby, 5);
		Run(1.5f);
		Assert.Equal(0, bell.volume);
		toby.gameObject.SetActive(false);
		EngineHost.Step();
		Assert.Equal(0.5f, rail.volume, 4);
		NoErrors();
	}

	[Fact]
	public void EvilTobyTakesTheCageAndRunsThenTurnsBackAndTheDarkFades()
	{
		evilTobyController e = null, e2 = null;
		AudioSource za = null, ta = null;
		AudioClip boo = new AudioClip(), scary = new AudioClip();
		SpriteRenderer dark = null;
		EngineHost.Build(() =>
		{
			Level();
			e = Evil("evilToby", 6, 5).AddComponent<evilTobyController>();
			e.hideEvilTobyAfterDelay = true; e.hideDelay = 3; e.animationName = "idle";
			(e2 = Evil("evilToby2", 10, 5).AddComponent<evilTobyController>()).animationName = "";
			evilTobyTakeCageNRunTrigger z = Zone<evilTobyTakeCageNRunTrigger>("cageZone", 1);
			z.evilToby = e.gameObject; z.toby = toby.gameObject; z.tobySkeleton = toby.skeleton;
			z.camShake = true; z.camShakeStrength = 0.1f; z.playSound = true; z.sound = boo;
			za = Audio(z);
			evilTobyTurnBackTrigger b = Zone<evilTobyTurnBackTrigger>("turnZone", 3);
			ta = Audio(b);
			b.evilToby = e2.gameObject; b.scarySound = scary;
			(dark = Scene.Add<SpriteRenderer>("dark")).gameObject.AddComponent<darkLayerFader>();
			b.darkLayers = new[] { dark.gameObject };
		});
		// On the first frame, evil Toby's animator has its animationName bool (idle) set.
		EngineHost.Step();
		Assert.True(e.anim.GetBool("idle"));
		// Entering the cage zone plays boo once, shakes the camera and starts takeCageNRun. Evil
		// Toby starts moving right between 0.8 and 1.1 s, Toby's maxSpeed drops to 1.2 with the
		// running animation, and hideDelay 3 hides evil Toby by 3.1 s.
		At(toby, 1);
		Assert.True(e.anim.GetBool("takeCageNRun") && Shaking(cam));
		Assert.Equal(new[] { boo }, za.played);
		Run(0.8f);
		Assert.False(e.moving);
		Run(0.3f);
		Assert.True(e.moving && e.transform.position.x > 6);
		Assert.Equal(1.2f, toby.maxSpeed);
		Assert.True(toby.skeleton.GetComponent<Animator>().GetBool("isRunning"));
		Run(2);
		Assert.False(e.gameObject.activeSelf);

		// The turn-back zone turns e2 at once and plays the scary clip between 0.9 and 1.1 s. The
		// dark layer is still opaque at 1.6 s, partly faded at 2.1 s and clear later, and re-entry
		// adds no sound.
		At(toby, 3);
		Assert.True(e2.anim.GetBool("turnBack"));
		Run(0.9f);
		Assert.Empty(ta.played);
		Run(0.2f);
		Assert.Equal(new[] { scary }, ta.played);
		Run(0.5f);
		Assert.Equal(1, dark.color.a);
		Run(0.5f);
		Assert.InRange(dark.color.a, 0.4f, 0.8f);
		At(toby, 0);
		At(toby, 3);
		Run(2);
		Assert.Single(ta.played);
		Assert.Equal(0, dark.color.a);
		NoErrors();
	}

	[Fact]
	public void ThePullLeverSceneRunsOnceOnItsTimelineAndGrenadesFlyOnlyWhileTobyIsNear()
	{
		evilTobyController e = null;
		Animator ground = null, thrower = null, e19 = null;
		AudioSource la = null, pa = null;
		AudioClip boom = new AudioClip(), paka = new AudioClip();
		GameObject root = null;
		EngineHost.Build(() =>
		{
			Level();
			GameObject eo = Evil("evilToby", 0, 20);
			(e = eo.AddComponent<evilTobyController>()).animationName = "";
			eo.AddComponent<BoxCollider2D>();
			eo.AddComponent<CircleCollider2D>();
			evilToby02_playPullLeverTrigger p = Zone<evilToby02_playPullLeverTrigger>("leverZone", 2);
			(la = Audio(p)).clip = new AudioClip();
			p.playSound = true; p.sound = boom; p.evilToby = eo; p.messagesDelay = 1;
			p.fallingGroundAnimator = ground = AddAnimator("fallingGround");
			p.root = root = Scene.Make("root");
			evilToby02_playPakaSound ps = Scene.Add<evilToby02_playPakaSound>("paka");
			pa = Audio(ps);
			ps.pakaSound = paka;
			p.messagesToSend = new[] { "SetCameraSize", "PlayPakaSound" };
			p.objectsToSendMessage = new[] { cam.gameObject, ps.gameObject };
			p.values = new[] { 2f };
			GameObject g = Scene.Make("grenadier", 0, 30);
			thrower = AddAnimator("skeleton", 0, 0, g.transform);
			Zone<L21_evilTobyGrenadeTrigger>("grenadeZone", -3).grenadeContr = g.AddComponent<EvilToby_grenadeThrowAnimContr>();
			GameObject l19 = Evil("evilToby19", 0, 40);
			e19 = l19.GetComponentInChildren<Animator>();
			l19.AddComponent<L19_evilTobyAnim>().animateMoving = true;
		});
		// L19_evilTobyAnim with animateMoving must set isLaserTurning on the first frame.
		EngineHost.Step();
		Assert.True(e19.GetBool("isLaserTurning"));
		// Entering the lever zone plays boom and starts pullLever. groundFall and the shake arrive
		// between 3.3 and 3.6 s, and the source plays again by 4.1 s with root active and camera
		// size 3.5. By 4.6 s, root and both colliders are off, the body is kinematic, the camera
		// size is 2 from values[0], and the paka clip has played.
		At(toby, 2);
		Assert.True(e.anim.GetBool("pullLever"));
		Assert.Equal(new[] { boom }, la.played);
		Run(3.3f);
		Assert.False(ground.GetBool("groundFall") || Shaking(cam));
		Run(0.3f);
		Assert.True(ground.GetBool("groundFall") && Shaking(cam) && !la.isPlaying);
		Run(0.5f);
		Assert.True(la.isPlaying && root.activeSelf);
		Assert.Equal(3.5f, cam.orthographicSize);
		Run(0.5f);
		Assert.False(root.activeSelf || e.GetComponent<BoxCollider2D>().enabled || e.GetComponent<CircleCollider2D>().enabled);
		Assert.True(e.GetComponent<Rigidbody2D>().isKinematic);
		Assert.Equal(2, cam.orthographicSize);
		Assert.Equal(new[] { paka }, pa.played);
		// Re-entering does not run the scene again: the lever source keeps its two plays and paka
		// its single one.
		At(toby, 0);
		At(toby, 2);
		Run(5);
		Assert.Equal(2, la.played.Count);
		Assert.Single(pa.played);

		// The grenade zone at x = -3 sets throwingGrenades while Toby is inside and clears it when
		// he leaves.
		At(toby, -3);
		Assert.True(thrower.GetBool("throwingGrenades"));
		At(toby, -10);
		Assert.False(thrower.GetBool("throwingGrenades"));
		NoErrors();
	}

	/// <summary>
	/// Creates the cutscene controller at x = 3 and wires every reference it uses. Level() must
	/// already have run, because this reads gm, toby and cam. The saw rig gets a child named
	/// L21_saw with an Animator, which the ending test finds through GetComponentInChildren.
	/// </summary>
	L21_CutsceneController Cutscene()
	{
		L21_CutsceneController c = Zone<L21_CutsceneController>("cutsceneZone", 3);
		Audio(c);
		c._GMFading = gm.GetComponent<Fading>();
		c.tobyController = toby;
		c.tobyTransform = toby.transform;
		c.towerAnim = AddAnimator("tower");
		c.kingAnim = AddAnimator("king");
		c.sawAnim = AddAnimator("saw1");
		c.sawAnim2 = AddAnimator("saw2");
		c.tower = Audio(c.towerAnim);
		c.musicPlayer = Audio(c.kingAnim);
		c.controls = Scene.Make("controls");
		c.cameraFollow = cam.gameObject.AddComponent<Camera2DFollow>();
		c.camSizer = cam.GetComponent<cameraSizer>();
		c.cutsceneCamFollowTarget = Scene.Make("cutTarget", 0, 5).transform;
		c.normalCamFollowTarget = toby.transform.Find("cameraTobyFollowObject");
		c.evilTobys = new[] { Scene.Make("evil1"), Scene.Make("evil2") };
		c.tobyPos1 = Scene.Make("pos1", 10).transform;
		c.tobyPos2 = Scene.Make("pos2", 12).transform;
		c.hintRingCrown = Off("ringCrown");
		c.hintRingLever = Off("ringLever");
		c.invisibleWalls = Off("walls");
		c.evilTobyEnd = Off("evilEnd");
		c.evilTobyEndGood = Off("goodEnd");
		c.towerDustParticles = Scene.Make("dust");
		c.towerSmokeParticles = Scene.Make("smoke");
		Audio(c._mainAudioPlayer = Scene.Add<MainAudioPlayer>("mainAudio"));
		c._mainAudioPlayer.audioClips = Clips(8);
		(c.sawController = Scene.Add<L21_sawController>("sawRig", 0, 20)).sawNumber = 1;
		AddAnimator("L21_saw", 0, 0, c.sawController.transform);
		return c;
	}

	[Fact]
	public void SawsBreakTheTowerAndTobyWalksIntoTheFirstCutsceneOnce()
	{
		L21_towerController tw = null;
		L21_CutsceneController c = null;
		GameObject left = null, right = null;
		Transform saw = null;
		EngineHost.Build(() =>
		{
			Level();
			c = Cutscene();
			tw = Zone<L21_towerController>("towerBody", 0, 10);
			tw.particleSmoke = Scene.Add<ParticleSystem>("smokeFx");
			tw.particleDust = Scene.Add<ParticleSystem>("dustFx");
			tw.bodyAnim = c.towerAnim; tw.kingAnimator = c.kingAnim; tw.cutSceneControl = c;
			tw.evilTobyLeft = left = Scene.Make("left");
			tw.evilTobyRight = right = Scene.Make("right");
			Transform p = c.sawController.transform;
			// Nests arm, blade, tip and saw under the saw rig. Only the innermost object gets the
			// collider that is moved into the tower.
			foreach (string n in new[] { "arm", "blade", "tip", "saw" }) p = Scene.Make(n, 0, 0, p).transform;
			(saw = p).gameObject.AddComponent<BoxCollider2D>();
		});
		// The loop waits 0, 10 and 0 s before each hit, and lives go 2, 1, 1. The immediate third
		// hit after a counted one does not count.
		for (int i = 0; i < 3; i++)
		{
			Run(i == 1 ? 10 : 0);
			At(saw, 0, 10);
			At(saw, 0, 20);
			Assert.Equal(i == 0 ? 2 : 1, tw.towerLives);
		}
		Assert.True(c.towerAnim.GetBool("damage") && tw.particleSmoke.isPlaying);
		// 2.6 s after the last hit, the left evil Toby is hidden and the right one and the first
		// cutscene evil Toby are shown. The cutscene trigger is still inactive, so entering it
		// leaves Toby in control.
		Run(2.6f);
		Assert.False(left.activeSelf || c.isCutsceneTriggerActive);
		Assert.True(right.activeSelf && c.evilTobys[0].activeSelf);
		At(toby, 3);
		Assert.True(toby.enabled);
		// Eight seconds later, a hit brings lives to 0. The tower is destroyed, the king falls,
		// saw 1 idles, both cutscene evil Tobys are hidden, and the cutscene trigger is armed.
		Run(8);
		At(saw, 0, 10);
		Assert.Equal(0, tw.towerLives);
		Assert.True(c.towerAnim.GetBool("destroy") && c.kingAnim.GetBool("kingFallen") && c.sawAnim.GetBool("sawIdle2"));
		Assert.False(c.evilTobys[0].activeSelf || c.evilTobys[1].activeSelf);
		Assert.True(c.isCutsceneTriggerActive);

		// Re-entering starts the cutscene and switches off control and controls. Within 1.3 s the
		// fade is full and Toby stands at pos1 (10, 0), with the walls on, the king's crown idle
		// set and camera size 2.
		At(toby, 0);
		At(toby, 3);
		Assert.False(c.isCutsceneTriggerActive || toby.enabled || c.controls.activeSelf);
		Run(1.3f);
		Assert.Equal(1, c._GMFading.alpha);
		Near(new Vector3(10, 0, 0), toby.transform.position);
		Assert.True(c.invisibleWalls.activeSelf && c.kingAnim.GetBool("kingCrownIdle"));
		Assert.Equal(2, cam.orthographicSize);
		// Entering again mid-cutscene does not log a second start. The fade clears by 4.3 s with
		// the camera on the cutscene target. Between 19.3 and 20.3 s, control, controls, both hint
		// rings, the normal target and camera size 3 return.
		At(toby, 3);
		Run(3);
		Assert.Equal(0, c._GMFading.alpha);
		Assert.Equal(c.cutsceneCamFollowTarget, c.cameraFollow.target);
		Run(15);
		Assert.False(toby.enabled);
		Run(1);
		Assert.True(toby.enabled && c.controls.activeSelf && c.hintRingCrown.activeSelf && c.hintRingLever.activeSelf);
		Assert.Equal(c.normalCamFollowTarget, c.cameraFollow.target);
		Assert.Equal(3, cam.orthographicSize);
		Assert.Equal(1, Logged("run first cutscene"));
		NoErrors();
	}

	/// <summary>
	/// Adds the ending controller to root, with three evil Tobys at x = 0, 2 and 4, y = 50, as its
	/// children. Their animationName is cleared, and they are returned in order for the asserts.
	/// </summary>
	static evilTobyController[] End(GameObject root, bool good)
	{
		L21_evilTobyEndController c = root.AddComponent<L21_evilTobyEndController>();
		c.goodEnd = good;
		evilTobyController[] e = new[] { 0, 1, 2 }.Select(i => Evil("end" + i, i * 2, 50, root.transform).AddComponent<evilTobyController>()).ToArray();
		foreach (evilTobyController x in e) x.animationName = "";
		c.evilTobyControl = e[0]; c.evilTobyControl2 = e[1]; c.evilTobyControl3 = e[2];
		return e;
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void TheCrownLeadsToTheEvilEndingAndTheLeverToTheGoodOne(bool crown)
	{
		L21_CutsceneController c = null;
		L21_crownController cr = null;
		paka03Controller pk = null;
		evilTobyController[] evil = null, good = null;
		// The flag is set before Build, so the assert after Build shows that L21_prefsDeletePos
		// reset it to 0.
		PlayerPrefs.SetInt("changePositionAfterLoad", 1);
		EngineHost.Build(() =>
		{
			Level();
			c = Cutscene();
			(cr = Zone<L21_crownController>("crown", 2, 5)).gameObject.AddComponent<SpriteRenderer>();
			cr.cutsceneController = c; cr.tobysCrown = Off("tobysCrown"); cr.pakaHintRing = Scene.Make("pakaRing");
			Audio(pk = cr.pakaController = Zone<paka03Controller>("paka", -2, 5));
			pk.paka_paka = pk.paka_svetlo = Scene.Make("handle");
			pk.paka_svetloPosA = pk.paka_svetloPosB = Scene.Make("light");
			pk.objectToControl = c.gameObject; pk.messageToSend = "RunThirdCutscene"; pk.isPakaActive = true;
			evil = End(c.evilTobyEnd, false);
			good = End(c.evilTobyEndGood, true);
			Scene.Add<L21_prefsDeletePos>("prefs");
		});
		Assert.Equal(0, PlayerPrefs.GetInt("changePositionAfterLoad"));
		// On the crown path, Toby taps E twice at the crown. This shows tobysCrown, hides the
		// crown sprite, deactivates the paka and activates the tower dust, and he then taps E once
		// at the paka. On the lever path he taps once at the paka only.
		At(toby, crown ? 2 : -2, 5);
		Scene.Tap(KeyCode.E);
		if (crown) Scene.Tap(KeyCode.E);
		Assert.Equal(crown, cr.tobysCrown.activeSelf);
		Assert.Equal(!crown, cr.GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(!crown, pk.isPakaActive);
		Assert.Equal(crown, c.towerDustParticles.activeSelf);
		if (crown)
		{
			At(toby, -2, 5);
			Scene.Tap(KeyCode.E);
		}
		// Within 1.6 s (crown) or 0.7 s (lever), Toby loses control and stands at pos2 (12, 0).
		Run(crown ? 1.6f : 0.7f);
		Assert.False(toby.enabled);
		Near(new Vector3(12, 0, 0), toby.transform.position);
		// After 21 s only the matching ending is active. On the crown path, the evil group
		// worships while the king laughs, and the outer members end beyond x = -5 and x = 8. On
		// the lever path, the good group idles and the saw attacks the king. Exactly one matching
		// cutscene line is logged.
		Run(21);
		Assert.Equal(crown, c.evilTobyEnd.activeSelf);
		Assert.Equal(!crown, c.evilTobyEndGood.activeSelf);
		Assert.Equal(crown, c.kingAnim.GetBool("kingLaughs") && toby.skeleton.GetComponent<Animator>().GetBool("idleCrown"));
		Assert.Equal(!crown, c.kingAnim.GetBool("sawDeath") && c.sawController.gameObject.GetComponentInChildren<Animator>().GetBool("attack02"));
		foreach (evilTobyController e in crown ? evil : good)
		{
			Assert.False(e.moving || e.anim.GetBool("run2"));
			Assert.Equal(crown, e.anim.GetBool("worshiping"));
			Assert.Equal(!crown, e.anim.GetBool("goodEndIdle"));
		}
		Assert.True(evil[0].transform.position.x < -5 && evil[2].transform.position.x > 8 || !crown);
		Assert.Equal(0, Logged(crown ? "run third cutscene" : "run second cutscene"));
		Assert.Equal(1, Logged(crown ? "run second cutscene" : "run third cutscene"));
		Assert.Equal("", Application.loadedLevelName);
		// A further 11.5 s (crown) or 1.5 s (lever) loads the evil credits or LS_00-00.
		Run(crown ? 11.5f : 1.5f);
		Assert.Equal(crown ? "Level_CreditsEvil" : "LS_00-00", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void TobyWalksThroughTheScriptedMoments()
	{
		Rigidbody2D pear = null;
		AudioSource pa = null, aa = null, wa = null;
		Animator door = null, lamp = null;
		evilTobyController e = null;
		GameObject arrow = null, bush = null, ring = null, ring2 = null;
		AudioClip[] creaks = Clips(2);
		EngineHost.Build(() =>
		{
			Level();
			(pear = Scene.Add<Rigidbody2D>("pear", 1)).isKinematic = true;
			GameObject stem = Scene.Zone(Scene.Make("stem", 0, 0, pear.transform));
			(pa = Audio(stem.AddComponent<ANIM_hruska>())).clip = new AudioClip();
			L01_hintRingShowDelay hd = stem.AddComponent<L01_hintRingShowDelay>();
			hd.timer = 2; hd.hintRing = ring = Off("ring");
			AnimTrigger a = Zone<AnimTrigger>("animZone", 2);
			aa = Audio(a);
			a.playSound = true;
			a.anim = door = AddAnimator("door");
			a.delay = 0.5f; a._float = "f"; a.floatValue = 2; a._int = ""; a._bool = "open"; a.boolValue = true; a._trigger = "creak";
			a.camShake = true; a.camShakeStrength = 0.1f; a.shakeDelay = 1;
			(a.evilToby = e = Evil("evil", 0, 30).AddComponent<evilTobyController>()).animationName = "";
			(lamp = Zone<Animator>("lamp", 3)).gameObject.AddComponent<L04_LightTouch>();
			L06_woodCreaking wc = Zone<L06_woodCreaking>("plank", 4);
			wa = Audio(wc);
			wc.sounds = creaks;
			(arrow = Zone("arrow", 5)).AddComponent<hintArrowHide>();
			Zone<L01_setObjectInactiveTrigger>("hideZone", 6).objectToSetInactive = bush = Scene.Make("bush");
			ring2 = Zone("hintRing", 7);
			ring2.AddComponent<hintRingHide>().destroyOnComeCloser = true;
		});
		// Holding right walks Toby across every zone. The pear turns non-kinematic by 0.7 s and
		// plays one sound between 0.7 and 1.3 s.
		EngineHost.Press(KeyCode.RightArrow);
		Run(0.7f);
		Assert.False(pear.isKinematic);
		Assert.Empty(pa.played);
		Run(0.6f);
		Assert.Single(pa.played);
		// The door trigger waits its delay of 0.5. By 1.7 s it has set open, creak and f = 2,
		// played its sound and set evil Toby's run. The shake (shakeDelay 1), the hint ring (timer
		// 2) and the lamp's touch follow by 2.2 s.
		Assert.False(door.GetBool("open"));
		Run(0.4f);
		Assert.True(door.GetBool("open") && door.GetBool("creak") && aa.isPlaying && e.anim.GetBool("run"));
		Assert.Equal(2, door.GetFloat("f"));
		Assert.False(Shaking(cam) || ring.activeSelf);
		Run(0.5f);
		Assert.True(Shaking(cam) && ring.activeSelf && lamp.GetBool("touch"));
		// By 6.7 s the plank's source holds one of the creak clips and is playing, the arrow and
		// bush are hidden, and the ring with destroyOnComeCloser has been destroyed.
		Run(4.5f);
		Assert.Contains(wa.clip, creaks);
		Assert.True(wa.isPlaying);
		Assert.False(arrow.activeSelf || bush.activeSelf);
		Assert.True(ring2 == null);
		NoErrors();
	}

	/// <summary>
	/// Makes an AnimTrigger at x that fires trigger go on an animator of its own. Passing audio
	/// false leaves it without an AudioSource even though playSound stays true.
	/// </summary>
	AnimTrigger Trig(string n, float x, bool audio = true)
	{
		AnimTrigger a = Zone<AnimTrigger>(n, x);
		if (audio) Audio(a);
		a.playSound = true;
		a.anim = AddAnimator(n + "Anim");
		a._float = a._int = a._bool = "";
		a._trigger = "go";
		return a;
	}

	[Fact]
	public void AnimTriggersFireAgainUnlessOneUseAndTheSmallMovers()
	{
		AnimTrigger once = null, again = null, mute = null, bare = null;
		L06_woodCreaking wc = null;
		hintRingHide rh = null;
		L01_wheel w = null, back = null;
		Animator grass = null;
		Test_mathfSin bob = null;
		EngineHost.Build(() =>
		{
			Level();
			once = Trig("once", 2);
			(again = Trig("again", 4)).oneUseOnly = false;
			(mute = Trig("mute", 10)).playSound = false;
			bare = Trig("bare", 12, false);
			Audio(wc = Zone<L06_woodCreaking>("plank", 6));
			wc.sounds = Clips(1);
			rh = Zone<hintRingHide>("ring", 8);
			w = Scene.Add<L01_wheel>("wheel");
			back = Scene.Add<L01_wheel>("wheel2");
			w.stopDelay = back.stopDelay = 1;
			back.rotSpeedAndDirection = -90;
			(grass = Scene.Add<Animator>("grass")).gameObject.AddComponent<grassAnimationSpeed>().AnimationSpeed = 0.5f;
			bob = Scene.Add<Test_mathfSin>("bob", 3, 7);
			bob.verticalSpeed = 2; bob.range = 0.5f;
		});
		// Three passes through x = 2 and 4. The default one-use trigger plays once, the one with
		// oneUseOnly off plays three times, and both set go.
		for (int i = 0; i < 3; i++)
		{
			At(toby, 2);
			At(toby, 4);
			At(toby, 0);
		}
		Assert.Single(Audio(once).played);
		Assert.Equal(3, Audio(again).played.Count);
		Assert.True(once.anim.GetBool("go") && again.anim.GetBool("go"));
		// With playSound false nothing is played, and a trigger with no AudioSource still sets go
		// and logs no error.
		At(toby, 10);
		At(toby, 12);
		Assert.Empty(Audio(mute).played);
		Assert.True(mute.anim.GetBool("go") && bare.anim.GetBool("go"));

		// PlaySoundOff keeps the plank silent until PlaySoundOn. HideHintRing destroys the ring
		// within one step.
		wc.SendMessage("PlaySoundOff");
		At(toby, 6);
		At(toby, 0);
		Assert.Empty(Audio(wc).played);
		wc.SendMessage("PlaySoundOn");
		At(toby, 6);
		Assert.Single(Audio(wc).played);
		At(toby, 8);
		Assert.True(rh != null);
		rh.SendMessage("HideHintRing");
		EngineHost.Step();
		Assert.True(rh == null);

		// w reads 25° at 0.5 s and 50° at 1.5 s, which fits 50°/s stopping after stopDelay 1. The
		// wheel with -90 ends at -90, which eulerAngles reports as 270.
		w.RunWheel();
		back.RunWheel();
		Run(0.5f);
		Assert.Equal(25, w.transform.eulerAngles.z, 2.0);
		Run(1);
		Assert.Equal(50, w.transform.eulerAngles.z, 2.0);
		Assert.Equal(270, back.transform.eulerAngles.z, 2.0);
		// The grass animator takes AnimationSpeed 0.5. The bobbing object keeps local x 3, and its
		// local y equals sin(time × verticalSpeed 2) × range 0.5.
		Assert.Equal(0.5f, grass.speed);
		Assert.Equal(3, bob.transform.localPosition.x);
		Assert.Equal(Mathf.Sin(Time.time * 2) * 0.5f, bob.transform.localPosition.y, 4);
		NoErrors();
	}

	[Fact]
	public void TheDramaticMusicFadesInAtTheTriggerAndBackAfterTheDelay()
	{
		AudioSource music = null, drama = null, birds = null, river = null;
		EngineHost.Build(() =>
		{
			Level();
			AudioDramaticFader d = Zone<AudioDramaticFader>("dramaZone", 2);
			(d.musicAudio = music = Scene.Add<AudioSource>("music")).volume = 0.8f;
			(d.dramaticAudio = drama = Scene.Add<AudioSource>("drama")).volume = 0;
			d.targetDramaticVolume = 1; d.fadeSpeed = 1; d.delayReturn = 2; d.camShake = true; d.camShakeStrength = 0.1f;
			Trigger_Audio ta = Zone<Trigger_Audio>("birds", 4);
			birds = Audio(ta);
			ta.playOnce = true;
			AudioVolumeDistanceControll r = Scene.Add<AudioVolumeDistanceControll>("river", 7);
			river = Audio(r);
			r.maxVolume = 1;
		});
		// The river source is at x = 7. The expected volumes fit one minus distance over 15: 1 −
		// 7/15 at first, and 1 − 5/15 once Toby is at x = 2.
		EngineHost.Step();
		Assert.Equal(1 - 7 / 15f, river.volume, 4);
		// Entering starts the dramatic source and the shake. After 1 s at fadeSpeed 1, the music
		// is at 0 and the drama at 1.
		At(toby, 2);
		Assert.True(drama.isPlaying && Shaking(cam));
		Run(1);
		Assert.Equal(0, music.volume);
		Assert.Equal(1, drama.volume, 2);
		Assert.Equal(1 - 5 / 15f, river.volume, 4);
		// Re-entry adds no second play. After delayReturn 2 the volumes fade back: at 4 s both are
		// midway, and at 7 s the music is 0.8 and the drama 0.
		At(toby, 0);
		At(toby, 2);
		Assert.Single(drama.played);
		Run(3);
		Assert.InRange(music.volume, 0.3f, 0.5f);
		Assert.InRange(drama.volume, 0.5f, 0.7f);
		Run(3);
		Assert.Equal(0.8f, music.volume);
		Assert.Equal(0, drama.volume);
		// playOnce keeps the birds to a single play over two entries. Toby at x = 6 puts the river
		// at full maxVolume.
		At(toby, 4);
		At(toby, 0);
		At(toby, 4);
		Assert.Single(birds.played);
		At(toby, 6);
		Assert.Equal(1, river.volume);
		NoErrors();
	}

	[Fact]
	public void SoundFollowsSpeedAndOnlyTheBarrelSplashes()
	{
		Rigidbody2D box = null, ram = null;
		AudioSource ba = null, ma = null, sa = null, music = null;
		Collider2D barrel = null, crate = null;
		UI_SoundEffectsSwitcher ui = null;
		AudioClip[] clips = Clips(8);
		EngineHost.Build(() =>
		{
			BoxMoveAudio b = Scene.Add<BoxMoveAudio>("box");
			(box = b.gameObject.AddComponent<Rigidbody2D>()).isKinematic = true;
			ba = Audio(b);
			b.maxVol = 0.6f; b.addToVolume = 0.1f; b.controlPitchToo = true;
			L18_beranidloSoundPlayer r = Scene.Add<L18_beranidloSoundPlayer>("ram", 0, 10);
			(ram = r.gameObject.AddComponent<Rigidbody2D>()).isKinematic = true;
			ma = Audio(r._mainAudioPlayer = Scene.Add<MainAudioPlayer>("mainAudio"));
			r._mainAudioPlayer.audioClips = clips;
			sa = Audio(Zone<L20_splashSoundPlayer>("water", 0, 20));
			barrel = Scene.Add<BoxCollider2D>("barrel", 0, 30);
			crate = Scene.Add<BoxCollider2D>("crate", 5, 30);
			ui = Scene.Add<UI_SoundEffectsSwitcher>("options");
			music = Scene.Add<AudioSource>("music");
			music.gameObject.AddComponent<MusicPlayer>();
		});
		// Each row is velocity, expected volume and expected pitch. 0.5 gives 0.6 and 1.2, -0.2
		// gives 0.5 and 1.1, and 0.05 gives silence at pitch 0.6.
		foreach (float[] v in new[] { new[] { 0.5f, 0.6f, 1.2f }, new[] { -0.2f, 0.5f, 1.1f }, new[] { 0.05f, 0, 0.6f } })
		{
			box.velocity = new Vector2(v[0], 0);
			EngineHost.Step();
			Assert.Equal(v[1], ba.volume, 4);
			Assert.Equal(v[2], ba.pitch, 4);
		}
		// The ram's speed steps down from 3 to 1 in half-second steps, and the main player must
		// receive clips[6] exactly twice.
		foreach (float v in new[] { 3, 2.5f, 2, 2, 1.5f, 1.5f, 1 })
		{
			ram.velocity = new Vector2(v, 0);
			Run(0.5f);
		}
		Assert.Equal(new[] { clips[6], clips[6] }, ma.played);

		// The water zone plays nothing when the object named crate enters, and one splash when the
		// one named barrel does.
		At(crate, 0, 20);
		Assert.Empty(sa.played);
		At(barrel, 0, 20);
		Assert.Single(sa.played);

		// Two AudioSwitchOnOff calls take AudioListener.volume to 0 and back to 1, leaving
		// playSounds true. Each MusicTurnOnOff call flips the music's mute one step later.
		ui.AudioSwitchOnOff();
		Assert.Equal(0, AudioListener.volume);
		ui.AudioSwitchOnOff();
		Assert.Equal(1, AudioListener.volume);
		Assert.True(_GAME_SETTINGS.playSounds);
		ui.MusicTurnOnOff();
		EngineHost.Step();
		Assert.True(music.mute);
		ui.MusicTurnOnOff();
		EngineHost.Step();
		Assert.False(music.mute);
		NoErrors();
	}

	/// <summary>
	/// Builds cage, then holder, then creature, with particle_rescue directly under the cage.
	/// PlayParticles reaches it through parent.parent, and destroyDelay is 1 s.
	/// </summary>
	static SaveCreature Creature(int n, float x)
	{
		GameObject cage = Scene.Make("cage" + n, x);
		Scene.Add<ParticleSystem>("particle_rescue", 0, 0, cage.transform);
		SaveCreature s = Scene.Zone(Scene.Make("creature", 0, 0, Scene.Make("holder", 0, 0, cage.transform).transform)).AddComponent<SaveCreature>();
		AddAnimator("body", 0, 0, s.transform);
		Audio(s);
		s.creatureNumber = n;
		s.destroyDelay = 1;
		return s;
	}

	/// <summary>
	/// Builds the saved-creatures counter with its text and a panel that starts inactive.
	/// lastCreatureNumber is 3.
	/// </summary>
	static GUI_SavedCreatures Gui()
	{
		GUI_SavedCreatures g = Scene.Add<GUI_SavedCreatures>("SavedCreatures");
		g.savedCreaturesText = Scene.Add<Text>("count");
		g.panel = Off("panel");
		g.lastCreatureNumber = 3;
		return g;
	}

	[Fact]
	public void TobyRescuesACreatureAndTheCountShows()
	{
		SaveCreature s = null;
		GUI_SavedCreatures g = null;
		// Two creature keys are stored before the level loads, so the count after rescuing
		// creature 2 starts from saved progress.
		PlayerPrefs.SetInt("creature0", 1);
		PlayerPrefs.SetInt("creature4", 1);
		EngineHost.Build(() =>
		{
			Level();
			s = Creature(2, 2);
			g = Gui();
		});
		EngineHost.Step();
		Assert.False(g.panel.activeSelf);
		// The rescue sets rescue, stores creature2 = 1, shows "2" and opens the panel. The sound
		// plays by 0.6 s, the creature is destroyed by 1.1 s, and the panel closes between 2.9 and
		// 3.1 s.
		At(toby, 2);
		Assert.True(s.gameObject.GetComponentInChildren<Animator>().GetBool("rescue"));
		Assert.Equal(1, PlayerPrefs.GetInt("creature2"));
		Assert.Equal("2", g.savedCreaturesText.text);
		Assert.True(g.panel.activeSelf);
		s.SendMessage("PlayParticles");
		Assert.True(s.transform.parent.parent.Find("particle_rescue").GetComponent<ParticleSystem>().isPlaying);
		Run(0.6f);
		Assert.Single(Audio(s).played);
		Run(0.5f);
		Assert.True(s == null);
		Run(1.8f);
		Assert.True(g.panel.activeSelf);
		Run(0.2f);
		Assert.False(g.panel.activeSelf);
		NoErrors();
	}

	[Fact]
	public void ASavedCreatureStaysHiddenWhenTheLevelLoadsAgain()
	{
		SaveCreature a = null, b = null;
		GUI_SavedCreatures g = null;
		EngineHost.AddScene("Level05", () =>
		{
			Level();
			g = Gui();
			a = Creature(1, 2);
			b = Creature(3, 4);
		});
		// Level05 is built by the registered callback on each load. After creature 1 is rescued, a
		// reload keeps it inactive while creature 3 stays active, and rescuing 3 shows "2".
		Application.LoadLevel("Level05");
		EngineHost.Step(2);
		Assert.True(a.gameObject.activeSelf && b.gameObject.activeSelf);
		At(toby, 2);
		Application.LoadLevel("Level05");
		EngineHost.Step(2);
		Assert.False(a.gameObject.activeSelf);
		Assert.True(b.gameObject.activeSelf);
		At(toby, 4);
		Assert.Equal("2", g.savedCreaturesText.text);
		NoErrors();
	}

	/// <summary>
	/// The expected ids are joined with spaces. On tvOS and Android, two other ids come before the
	/// trigger's own id, and Linux expects none. The trigger destroys itself, and the credits with
	/// delay 1 load LS_00-00 one second later.
	/// </summary>
	[Theory]
	[InlineData(RuntimePlatform.tvOS, "grp.toby.0003 grp.toby.0002 ios1")]
	[InlineData(RuntimePlatform.Android, "ANDROID_ACHIEVEMENT_ID_PLACEHOLDER_1 ANDROID_ACHIEVEMENT_ID_PLACEHOLDER_2 and1")]
	[InlineData(RuntimePlatform.LinuxPlayer, "")]
	public void AchievementsGoToAppleOrAndroidIdsOrNowhere(RuntimePlatform p, string ids)
	{
		EngineHost.SetPlatform(p);
		TriggerAchievement a = null;
		EngineHost.Build(() =>
		{
			Level();
			Scene.Add<GamecenterController>("GamecenterController");
			a = Zone<TriggerAchievement>("achievement", 2);
			a.achievementIDIos = "ios1"; a.achievementIDAndroid = "and1";
			TheEndCredits c = Scene.Add<TheEndCredits>("creditsEvil");
			c.goBackToMenuAfterDelay = true; c.delay = 1;
			Scene.Add<TheEndCredits>("creditsGood").goodEnd = true;
			Scene.Add<TheEndCredits>("about").aboutScreen = true;
		});
		EngineHost.Step();
		At(toby, 2);
		Assert.Equal(ids, string.Join(" ", EngineHost.Achievements));
		Assert.True(a == null);
		Run(1);
		Assert.Equal("LS_00-00", Application.loadedLevelName);
		NoErrors();
	}

	[Fact]
	public void TheExitLeadsThroughTheLoadingScreenToTheNextLevelKeepingTheMusic()
	{
		// Counts Level05 builds, showing that the loading screen delays the build and that R
		// rebuilds it.
		int built = 0;
		Transform tile = null;
		GameObject music = null;
		EngineHost.AddScene("LS_00-00", () =>
		{
			GameObject ls = Scene.Make("loadingScreen");
			LoadingScreen l = ls.AddComponent<LoadingScreen>();
			Scene.Make("Screen", 0, 0, ls.transform);
			Scene.Make("vozik", 0, 0, ls.transform);
			(l.bg = Scene.Make("bg")).AddComponent<LS_bgController>();
			ls.AddComponent<LS_NewLevelLoader>().nextLevelName = "Level05";
			tile = Scene.Add<LS_bgMover>("LS_0", -4, 0, l.bg.transform).transform;
			tile.gameObject.AddComponent<BoxCollider2D>();
			Zone<LS_bgTrigger>("edge", -6).gameObject.AddComponent<LS_testTrigger>();
		});
		EngineHost.AddScene("Level05", () => { built++; Scene.Add<Debug_RestartScene_R>("debug"); });
		EngineHost.Build(() =>
		{
			Level();
			Zone<NextLevelCollider>("exit", 2).LevelToLoad = "LS_00-00";
			(music = Scene.Make("music")).AddComponent<DontDestroyOnLoad>();
		});
		// Sent before the exit. The music object must still exist after both loads and the
		// restart.
		music.SendMessage("DontDestroyOnLoadNextLevel");
		// The exit loads LS_00-00 at once and Toby is gone. After 1 s the LS_0 tile is at x 4.5 to
		// 5.6 and y -0.06, its name has been logged twice, and Level05 is not built yet. By 2.1 s
		// Level05 is loaded and the loading screen is gone.
		At(toby, 2);
		Assert.Equal("LS_00-00", Application.loadedLevelName);
		Assert.Null(GameObject.Find("toby"));
		Run(1);
		Assert.InRange(tile.localPosition.x, 4.5f, 5.6f);
		Assert.Equal(-0.06f, tile.localPosition.y, 4);
		Assert.Equal(2, Logged("LS_0"));
		Assert.Equal(0, built);
		Run(1.1f);
		Assert.Equal("Level05", Application.loadedLevelName);
		Assert.Equal(1, built);
		Assert.Null(GameObject.Find("loadingScreen"));
		Assert.NotNull(GameObject.Find("music"));
		// R rebuilds Level05 a second time, and the music object persists.
		Scene.Tap(KeyCode.R);
		Assert.Equal(2, built);
		Assert.NotNull(GameObject.Find("music"));
		NoErrors();
	}

	[Fact]
	public void TheEndFadesOutAndReturnsToTheMenuWhileTheCreditsScroll()
	{
		Fading f = null;
		SpriteRenderer sr = null;
		TheEndCredits cr = null;
		EngineHost.Build(() =>
		{
			TheEndController e = Scene.Add<TheEndController>("theEnd");
			e._GMFading = f = Scene.GM().GetComponent<Fading>();
			sr = e.gameObject.AddComponent<SpriteRenderer>();
			cr = Scene.Add<TheEndCredits>("credits");
			cr.moveDelay = 1; cr.moveSpeed = 2; cr.destroyDelay = 5; cr.goBackToMenuAfterDelay = true; cr.delay = 0;
		});
		// Building without a GamecenterController must log that one error and no other.
		Assert.Equal(new[] { "Error: No GamecenterController found!" }, EngineHost.Log.Where(l => l.StartsWith("Error: ")));
		// With moveDelay 1 and moveSpeed 2, 0.5 s of movement fits the expected y near 1 at 1.5 s.
		// destroyDelay 5 has removed the credits by 5.5 s.
		Run(1.5f);
		Assert.InRange(cr.transform.position.y, 0.9f, 1.1f);
		Run(4);
		Assert.True(cr == null);
		// At 10.1 s the fade alpha is low but not zero and the sprite is still on. By 13.1 s the
		// sprite is off and LS_00-00 is not yet loaded, and it loads by 14.1 s.
		Run(4.6f);
		Assert.InRange(f.alpha, 0.01f, 0.2f);
		Assert.True(sr.enabled);
		Run(3);
		Assert.False(sr.enabled);
		Assert.Equal("", Application.loadedLevelName);
		Run(1);
		Assert.Equal("LS_00-00", Application.loadedLevelName);
	}
}
