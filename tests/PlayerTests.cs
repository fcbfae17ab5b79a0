/*
 * Drives the player controller, the older controllers, and the camera, trigger and feedback
 * scripts through EngineHost. Each test builds a scene, advances it by frames or seconds while
 * pressing keys, axes or buttons, and then asserts on positions, velocities, animator flags and
 * played clips. Most tests start with Level, which stores the built controller in the toby field.
 * At, Jump, Speed and the Toby properties all read that field, so they can only be used after
 * Level. xUnit calls Dispose after every test, so NoErrors runs once each test body has finished.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayerTests : EngineTest, IDisposable
{
	public void Dispose() { NoErrors(); }
	PlayerControllerTouchLayer toby;
	/// <summary>
	/// Looked up on each access rather than cached, so it reads the body of whatever toby currently
	/// holds.
	/// </summary>
	Rigidbody2D TobyBody { get { return toby.GetComponent<Rigidbody2D>(); } }
	Animator TobyAnimator { get { return toby.skeleton.GetComponent<Animator>(); } }

	/// <summary>
	/// The extra setup runs inside the same Build after toby is assigned, so it can wire new
	/// objects to toby. The three steps afterwards let the scene run before any assertion.
	/// </summary>
	void Level(Action more = null)
	{
		EngineHost.Build(() => { toby = Scene.Level(); if (more != null) more(); });
		EngineHost.Step(3);
	}
	/// <summary>
	/// Zeroing the velocity matters as much as the teleport. Otherwise a jump or fall in progress
	/// would carry on from the new spot and skew the next grounded or speed check.
	/// </summary>
	void At(float x, float y) { toby.transform.position = new Vector3(x, y, 0); TobyBody.velocity = Vector2.zero; }
	/// <summary>
	/// Reads the vertical velocity right after the tap and then zeroes it. The result is the jump
	/// impulse (6 in the first test, 0 when the jump is refused), and Toby stays where he is for
	/// the next check.
	/// </summary>
	float Jump(KeyCode k = KeyCode.UpArrow) { Scene.Tap(k); float v = TobyBody.velocity.y; TobyBody.velocity = Vector2.zero; return v; }
	// The speed one step moves it at (ground friction slows the velocity read after the step).
	static float Speed(Component c) { float x = c.transform.position.x; EngineHost.Step(); return (c.transform.position.x - x) / EngineHost.FrameTime; }
	/// <summary>
	/// Creates an object named n at x, hands it to Scene.Zone with width w, and adds T to what that
	/// returns, giving a component that Toby can be walked or placed into.
	/// </summary>
	static T Zone<T>(string n, float x, float w = 1) where T : Component { return Scene.Zone(Scene.Make(n, x), w).AddComponent<T>(); }

	[Fact]
	public void ArrowsWalkAndTurnTobyAndUpJumpsWithALandingDip()
	{
		Level();
		toby.MoveRight();
		EngineHost.Step(5);
		// Speed measures the displacement of a single step, so 1 here means one unit per second
		// after five frames of MoveRight.
		Assert.Equal(1f, Speed(toby), 3);
		toby.MoveStop();
		At(0, 0);
		// Twenty-five held frames must carry Toby past x = -0.4 and mirror his scale to -1. The
		// velocity check one step later shows that he stops at once after the key is let go.
		Scene.Hold(KeyCode.LeftArrow, 25);
		Assert.True(toby.transform.position.x < -0.4f);
		Assert.Equal(-1f, toby.transform.localScale.x);
		Assert.False(toby.facingRight);
		EngineHost.Step();
		Assert.Equal(0f, TobyBody.velocity.x);
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.Step(2);
		Assert.Equal(1f, Speed(toby), 3);
		Assert.True(toby.facingRight);
		EngineHost.Release(KeyCode.RightArrow);
		// One tap must give exactly 6 upward, set the Jump flag and play jumpAudio once; a second
		// entry in played would fail Assert.Single.
		Scene.Tap(KeyCode.UpArrow);
		Assert.Equal(6f, TobyBody.velocity.y, 3);
		Assert.True(TobyAnimator.GetBool("Jump"));
		Assert.Single(toby.GetComponent<AudioSource>().played, toby.jumpAudio);
		EngineHost.Step();
		Assert.False(toby.grounded);
		// The follow child is expected to drop below -5.9 on the landing step and to settle back
		// near 1 within three seconds: this is the landing dip of the test name.
		Transform t = toby.transform.Find("cameraTobyFollowObject");
		At(0, 0);
		EngineHost.Step();
		Assert.True(toby.grounded && TobyAnimator.GetBool("dopadNaZem"));
		Assert.True(t.localPosition.y < -5.9f);
		EngineHost.Run(3);
		Assert.Equal(1f, t.localPosition.y, 1);
	}

	[Fact]
	public void AJumpNeedsTheCooldownAndTheGroundOrTheLedgeGrace()
	{
		Level();
		Assert.True(Jump() > 0);
		// Landing at (0, 0) and waiting 0.3 s is too soon for another jump, while 0.5 s in all is
		// enough. This puts the jump cooldown between those two times.
		At(0, 0);
		EngineHost.Run(0.3f);
		Assert.Equal(0f, Jump());
		EngineHost.Run(0.2f);
		Assert.True(Jump() > 0);
		// Five units up, with the cooldown long over, the jump is refused because Toby is not
		// grounded.
		At(0, 5);
		EngineHost.Run(0.6f);
		Assert.Equal(0f, Jump());
		// After two grounded steps Toby is lifted again, and a jump 0.3 s after leaving the ground
		// is still allowed; this is the ledge grace.
		At(0, 0);
		EngineHost.Step(2);
		At(0, 5);
		EngineHost.Run(0.3f);
		Assert.True(Jump() > 0);
	}

	[Fact]
	public void NothingMovesWhileInputIsLockedOrTobyIsDead()
	{
		TipMgr tip = null;
		// The TipMgr gets a child background object before ShowPanel is called, and the shown
		// panel is what locks input here.
		Level(() => (tip = Scene.Add<TipMgr>("tip")).m_breakground = Scene.Make("tipBG", 0, 0, tip.transform));
		tip.ShowPanel();
		EngineHost.Run(0.3f);
		// boredTimer is captured so the check below proves that the lock also stops the idle
		// timer, not just walking and jumping.
		float bored = toby.boredTimer;
		Scene.Hold(KeyCode.LeftArrow, 10);
		Assert.Equal(0f, Jump());
		Assert.Equal(0f, toby.transform.position.x);
		Assert.Equal(bored, toby.boredTimer);
		tip.HidePanel(false);
		EngineHost.Run(0.3f);
		// With isDeath set, keyboard and joystick jumps are both refused and isDead is set.
		// Clearing the flag lets the same joystick button jump again at once.
		toby.isDeath = true;
		Scene.Hold(KeyCode.LeftArrow, 10);
		Assert.Equal(0f, Jump());
		Assert.Equal(0f, Jump(KeyCode.JoystickButton0));
		Assert.Equal(0f, toby.transform.position.x);
		Assert.True(TobyAnimator.GetBool("isDead"));
		toby.isDeath = false;
		Assert.True(Jump(KeyCode.JoystickButton0) > 0);
	}

	[Fact]
	public void WithoutTouchControlTheRewiredAxisMovesAndSpaceJumps()
	{
		// The flag is set before Level so the scene is built with touch control off; A, D and
		// Space are then the inputs checked.
		_GAME_SETTINGS.touchControll = false;
		Level();
		Scene.Hold(KeyCode.A, 10);
		Assert.True(toby.transform.position.x < -0.1f && !toby.facingRight);
		Assert.Equal(0f, TobyBody.velocity.x);
		Assert.True(Jump(KeyCode.Space) > 0);
		At(0, 0);
		// On a swing platform its x velocity adds to Toby's own: 0.5 while he stands and 1 + 0.5 =
		// 1.5 while D is held. The walk animation is off while he stands and on while he walks.
		toby.isOnSwingPlatform = true;
		toby.swingPlatformXvelocity = 0.5f;
		Assert.Equal(0.5f, Speed(toby), 3);
		Assert.False(TobyAnimator.GetBool("isWalkAnimAllowed"));
		EngineHost.Press(KeyCode.D);
		Assert.Equal(1.5f, Speed(toby), 3);
		Assert.True(TobyAnimator.GetBool("isWalkAnimAllowed") && toby.facingRight);
		EngineHost.Release(KeyCode.D);
		toby.isOnSwingPlatform = false;
		// autoRun alone, off the swing and with no key held, gives the normal walking speed of 1.
		toby.autoRun = true;
		Assert.Equal(1f, Speed(toby), 3);
	}

	[Fact]
	public void StandingStillGetsBoredAndUseWithNothingAroundPlaysOneEmptyUseClip()
	{
		Level(() => toby.EmptyUseClips = new[] { new AudioClip() });
		AudioSource a = toby.GetComponent<AudioSource>();
		// Idle time reaches the Bored flag between 9.8 s and 10 s, and Bored2 is set by 25 s in
		// all.
		EngineHost.Run(9.8f);
		Assert.False(TobyAnimator.GetBool("Bored"));
		EngineHost.Run(0.2f);
		Assert.True(TobyAnimator.GetBool("Bored") && !TobyAnimator.GetBool("Bored2"));
		EngineHost.Run(15f);
		Assert.True(TobyAnimator.GetBool("Bored2"));
		// An E tap with nothing to use sets emptyUse and a pitch in [0.9, 1.05]. An immediate
		// second tap plays nothing, while a tap 0.5 s later plays the second clip.
		Scene.Tap(KeyCode.E);
		Assert.True(TobyAnimator.GetBool("emptyUse"));
		Assert.InRange(a.pitch, 0.9f, 1.05f);
		Scene.Tap(KeyCode.E);
		Assert.Single(a.played);
		EngineHost.Run(0.5f);
		Scene.Tap(KeyCode.E);
		Assert.Equal(2, a.played.Count);
		EngineHost.Run(0.5f);
		// The flag is set only around this one tap. The final count of two covers both this tap
		// and the one made while walking, and walking is expected to leave boredTimer at 15.
		_GAME_SETTINGS.isPlayerAroundAnyButton = true;
		Scene.Tap(KeyCode.E);
		_GAME_SETTINGS.isPlayerAroundAnyButton = false;
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.Step(2);
		Assert.Equal(15f, toby.boredTimer);
		Scene.Tap(KeyCode.E);
		Assert.Equal(2, a.played.Count);
	}

	[Fact]
	public void TheOlderControllersWalkAndJumpOnUnityInput()
	{
		_GAME_SETTINGS.touchControll = false;
		_zalohaPlayerControllerTouchLayer z = null;
		Player2DController q = null;
		EngineHost.Build(() =>
		{
			// Both controllers are built by hand. z gets a GM, a skeleton with an Animator, a
			// ground check over the ground layer, audio and a follow child; q gets its Animator,
			// GUITexture and Rigidbody2D on its own object.
			GameObject gm = Scene.GM();
			Scene.MainCamera();
			Scene.Ground(0, -1);
			z = Scene.Add<_zalohaPlayerControllerTouchLayer>("toby");
			z._GM = gm;
			z.skeleton = Scene.Make("skeleton", 0, 0, z.transform);
			z.skeleton.AddComponent<Animator>();
			z.groundCheck = Scene.Make("groundCheck", 0, -0.5f, z.transform).transform;
			z.whatIsGround = 1 << Scene.GroundLayer;
			z.gameObject.AddComponent<AudioSource>();
			Scene.Make("cameraTobyFollowObject", 0, 1, z.transform);
			q = Scene.Add<Player2DController>("p2d", 0, 10);
			q.gameObject.AddComponent<Animator>();
			q.gameObject.AddComponent<GUITexture>();
			q.gameObject.AddComponent<Rigidbody2D>();
		});
		Rigidbody2D zr = z.GetComponent<Rigidbody2D>(), qr = q.GetComponent<Rigidbody2D>();
		EngineHost.Step(3);
		// After 24 frames with the axis at -1, z moves at 2 units per second facing left and q at
		// -8. With the axis back at 0, z stops, but q keeps -8 after 60 frames.
		EngineHost.SetAxis("Horizontal", -1);
		EngineHost.Step(24);
		Assert.Equal(-2f, Speed(z), 3);
		Assert.False(z.facingRight);
		Assert.Equal(-8f, qr.velocity.x);
		EngineHost.SetAxis("Horizontal", 0);
		EngineHost.Step(60);
		Assert.Equal(0f, zr.velocity.x);
		Assert.Equal(-8f, qr.velocity.x);
		// Both button names are pressed on each of two frames. z ends at 6 and q at 20, so q takes
		// only one jump while airborne. Each jump that q accepts adds 20, giving 20, 40 and 60
		// below.
		for (int i = 0; i < 2; i++) { EngineHost.PressButton("JUMP"); EngineHost.PressButton("Jump"); EngineHost.Step(); }
		Assert.Equal(6f, zr.velocity.y, 3);
		Assert.Equal(20f, qr.velocity.y, 3);
		// A collision with a plain box does not rearm q's jump; one with the object named ground
		// does, and it also sets groundContact.
		q.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(Scene.Make("box")));
		EngineHost.PressButton("Jump");
		EngineHost.Step();
		Assert.Equal(20f, qr.velocity.y, 3);
		q.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("ground")));
		EngineHost.PressButton("Jump");
		EngineHost.Step();
		Assert.Equal(40f, qr.velocity.y, 3);
		Assert.True(q.GetComponent<Animator>().GetBool("groundContact"));
		q.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(GameObject.Find("ground")));
		// The first frame of 0.01 s has no physics step.
		EngineHost.FrameTime = 0.01f;
		EngineHost.PressButton("Jump");
		EngineHost.Step();
		Assert.Equal(60f, qr.velocity.y, 3);
	}

	[Fact]
	public void TheCameraTargetLeadsTobyAndZonesZoomAndShakeTheCamera()
	{
		cameraTobyPositioning f = null;
		CamShakeTrigger sh = null;
		Level(() =>
		{
			// The target follows toby. The zoom zone at x 1.5 resizes the main camera to 2 at
			// sizeSpeed 0.5, and the shake zone at x 3 reacts to objects tagged Player.
			f = Scene.Add<cameraTobyPositioning>("camTarget");
			f.toby = toby.gameObject;
			GameObject cam = GameObject.Find("Main Camera");
			cam.GetComponent<cameraSizer>().sizeSpeed = 0.5f;
			Zone<cameraSizerCollider>("zoom", 1.5f).cameraToChangeSize = cam;
			GameObject.Find("zoom").GetComponent<cameraSizerCollider>().newSize = 2;
			sh = Zone<CamShakeTrigger>("shake", 3);
			sh.gameObject.AddComponent<AudioSource>();
			sh.colliderTag = "Player";
			sh.camShakeDelay = 0.5f; sh.camShakeStrength = 0.5f; sh.camShakeDrag = 0.1f;
		});
		Camera c = Camera.main;
		// Facing left, the target sits half a unit behind and half a unit above Toby at the
		// origin, at (-0.5, 0.5). Walking right, it leads him by +0.5 on x.
		toby.Flip();
		EngineHost.Run(1);
		Assert.Equal(3.5f, c.orthographicSize, 2);
		Assert.Equal(new Vector3(-0.5f, 0.5f, 0), f.transform.position);
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.Run(1.5f);
		Assert.Equal(2f, c.orthographicSize, 2);
		Assert.Equal(toby.transform.position.x + 0.5f, f.transform.position.x, 4);
		// Before the shake zone the camera sits at the origin. Once Toby has walked on into it,
		// the shake sound plays and the camera moves to z = -70.
		Assert.Equal(new Vector3(0, 0, 0), c.transform.position);
		EngineHost.Run(1);
		EngineHost.Release(KeyCode.RightArrow);
		Assert.True(sh.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(-70f, c.transform.position.z);
		Vector3 at = c.transform.position;
		// The camera position changes over three steps while shaking. After another 0.5 s it holds
		// still for ten steps, so the drag has brought the shake to rest.
		EngineHost.Step(3);
		Assert.NotEqual(at, c.transform.position);
		EngineHost.Run(0.5f);
		at = c.transform.position;
		EngineHost.Step(10);
		Assert.Equal(at, c.transform.position);
	}

	[Fact]
	public void TimedShakesRepeatAndEachShakeDiesOut()
	{
		TimedCamShakeDust d = null;
		EngineHost.Build(() =>
		{
			Scene.MainCamera();
			d = Scene.Add<TimedCamShakeDust>("quake");
			// With delays between 1 s and 3 s, the first shake is expected between 0.9 s and 1.1
			// s: the dust starts playing and the camera goes to z = -70.
			d.camShake = true; d.camShakeStrength = 0.5f; d.camShakeDrag = 0.1f;
			d.delayBetweenShakesMin = 1; d.delayBetweenShakesMax = 3;
			d.dustParticles = d.gameObject.AddComponent<ParticleSystem>();
		});
		Transform c = Camera.main.transform;
		EngineHost.Run(0.9f);
		Assert.False(d.dustParticles.isPlaying);
		Assert.Equal(new Vector3(0, 0, 0), c.position);
		EngineHost.Run(0.2f);
		Assert.True(d.dustParticles.isPlaying);
		Assert.Equal(-70f, c.position.z);
		// 1.5 s later the camera holds still over the next 0.5 s, and 1.2 s after that it has
		// moved again, which is the repeat.
		EngineHost.Run(1.5f);
		Vector3 at = c.position;
		EngineHost.Run(0.5f);
		Assert.Equal(at, c.position);
		EngineHost.Run(1.2f);
		Assert.NotEqual(at, c.position);
	}

	[Fact]
	public void MapAndStickTargetsFollowTheirInputWithinBounds()
	{
		Map_camTargetFollow m = null, n = null;
		CameraToFollowObjectController s = null;
		LevelMenu_CamTarget l = null;
		Transform ring = null;
		EngineHost.Build(() =>
		{
			// m has a static touch target at (4, 4) and the camera sizer; s starts at z = -10; l
			// sits at (2, 2).
			Camera c = Scene.MainCamera();
			c.GetComponent<cameraSizer>().sizeSpeed = 1;
			m = Scene.Add<Map_camTargetFollow>("mapTarget");
			m.camTargetTouch_static = Scene.Make("static", 4, 4).transform;
			m.camSize = c.GetComponent<cameraSizer>();
			s = Scene.Add<CameraToFollowObjectController>("stick");
			s.speedX = 1; s.speedY = 1;
			s.transform.position = new Vector3(0, 0, -10);
			l = Scene.Add<LevelMenu_CamTarget>("menuTarget", 2, 2);
		});
		// n is built in a second Build after touchControll is switched off, so it starts under the
		// other setting than m and is expected to sit on hintRing.
		_GAME_SETTINGS.touchControll = false;
		EngineHost.Build(() =>
		{
			n = Scene.Add<Map_camTargetFollow>("mapTarget2");
			m.hintRing = n.hintRing = ring = Scene.Make("ring", 1, 1).transform;
		});
		EngineHost.SetAxis("Horizontal", 1);
		EngineHost.SetAxis("Vertical", -1);
		// After 1 s: m is on its static target with orthographic size 5.5, n is on the ring at (1,
		// 1), s has moved about 1 on x with speed 1 but stays at y 0 despite Vertical -1, and l
		// has not moved.
		EngineHost.Run(1);
		Assert.Equal(new Vector3(4, 4, 0), m.transform.position);
		Assert.Equal(5.5f, Camera.main.orthographicSize);
		Assert.Equal(new Vector3(1, 1, 0), n.transform.position);
		Assert.Equal(1f, s.transform.position.x, 1);
		Assert.Equal(0f, s.transform.position.y);
		Assert.Equal(-10f, s.transform.position.z);
		Assert.Equal(new Vector3(2, 2, 0), l.transform.position);
		Assert.False(Input.gyro.enabled);
		ring.position = new Vector3(-1, 3, 0);
		// With acceleration set, n follows the moved ring and s ends at exactly x = 3. l drifts to
		// within 0.06 of (2, 2) and keeps moving, and the gyro, off at 1 s, is on by the end.
		EngineHost.SetAcceleration(new Vector3(1, 0, 0));
		EngineHost.Run(1.2f);
		Assert.Equal(new Vector3(-1, 3, 0), n.transform.position);
		Assert.Equal(3f, s.transform.position.x);
		Vector3 at = l.transform.position;
		Assert.NotEqual(new Vector3(2, 2, 0), at);
		Assert.InRange(at.x, 1.94f, 2.06f);
		Assert.InRange(at.y, 1.94f, 2.06f);
		EngineHost.Run(2);
		Assert.NotEqual(at, l.transform.position);
		EngineHost.Run(3);
		Assert.True(Input.gyro.enabled);
	}

	[Fact]
	public void WalkingRightTobyBoardsTheSwingRunsStopsAndIsStartled()
	{
		L00_tobyEndRunningTrigger go = null, stop = null;
		Level(() =>
		{
			// Zones along x: swing at 1.5, start running at 3, back to walking at 5 (both 0.2
			// wide), and a startle at 6.5 with a 0.1 s delay. Holding right carries Toby through
			// them in that order.
			Zone<swingPlatformTobyAnimator>("swing", 1.5f);
			go = Zone<L00_tobyEndRunningTrigger>("run", 3, 0.2f);
			stop = Zone<L00_tobyEndRunningTrigger>("walk", 5, 0.2f);
			go.toby = stop.toby = toby.gameObject;
			go.tobySkeleton = stop.tobySkeleton = toby.skeleton;
			go.startRunning = true;
			Zone<Trigger_leknuti>("startle", 6.5f).delay = 0.1f;
		});
		EngineHost.Press(KeyCode.RightArrow);
		EngineHost.Run(1);
		Assert.True(toby.isOnSwingPlatform);
		EngineHost.Run(1.8f);
		Assert.False(toby.isOnSwingPlatform);
		// Running raises maxSpeed to 1.2 and sets isRunning; the walk trigger returns maxSpeed to
		// 1.
		Assert.Equal(1.2f, toby.maxSpeed, 4);
		Assert.True(TobyAnimator.GetBool("isRunning"));
		EngineHost.Run(3);
		Assert.Equal(1f, toby.maxSpeed);
		Assert.False(TobyAnimator.GetBool("isRunning"));
		// The startle disables the controller, sets leknuti, flings Toby left faster than 15 and
		// up faster than 10, and plays jumpAudio. 1.6 s later the controller is enabled again and
		// the startle object is gone.
		Assert.False(toby.enabled);
		Assert.True(TobyAnimator.GetBool("leknuti"));
		Assert.True(TobyBody.velocity.x < -15 && TobyBody.velocity.y > 10);
		Assert.Contains(toby.jumpAudio, toby.GetComponent<AudioSource>().played);
		EngineHost.Run(1.6f);
		Assert.True(toby.enabled);
		Assert.Null(GameObject.Find("startle"));
	}

	[Fact]
	public void FeedbackTriggersFollowTheirRules()
	{
		Toby_HeadSound h = null;
		TobyWalkSoundPlayer w = null;
		Trigger_leknuti k = null;
		GameObject push = null, ceiling = null;
		Level(() =>
		{
			// The head zone is a child 0.55 above Toby, so it moves with him. The ceiling collider
			// starts at x 20, out of reach.
			h = Scene.Zone(Scene.Make("head", 0, 0.55f, toby.transform), 0.5f, 0.2f).AddComponent<Toby_HeadSound>();
			h.gameObject.AddComponent<AudioSource>();
			h.tobyController = toby;
			ceiling = Scene.Make("ceiling", 20, 0);
			ceiling.AddComponent<BoxCollider2D>();
			toby.gameObject.AddComponent<Animator>();
			Zone<isPushingCheck>("pushZone", -10).toby = toby.gameObject;
			push = Scene.Make("isPushingCollider", -10, 0);
			push.AddComponent<BoxCollider2D>();
			w = toby.skeleton.AddComponent<TobyWalkSoundPlayer>();
			w.walkSounds = new[] { new AudioClip(), new AudioClip(), new AudioClip() };
			toby._GM.AddComponent<WindGenerator>();
			k = Zone<Trigger_leknuti>("startle", 30);
			k.OneUseOnly = false;
		});
		AudioSource ha = h.GetComponent<AudioSource>();
		Assert.False(ha.isPlaying);
		// A ceiling at head height with Toby grounded plays nothing. The head sound does play when
		// Toby is in the air at y 5 and the ceiling meets him at y 6.
		ceiling.transform.position = new Vector3(0, 1, 0);
		EngineHost.Step(2);
		Assert.False(ha.isPlaying);
		ceiling.transform.position = new Vector3(20, 0, 0);
		At(0, 5);
		EngineHost.Step(2);
		ceiling.transform.position = new Vector3(0, 6, 0);
		EngineHost.Step(2);
		Assert.True(ha.isPlaying);
		Animator ta = toby.GetComponent<Animator>();
		// isPushing is read from the extra Animator on Toby's own object, not from the skeleton's.
		// It holds while the collider named isPushingCollider overlaps the zone at x -10 and
		// clears when that collider is moved away.
		Assert.True(ta.GetBool("isPushing"));
		push.transform.position = new Vector3(0, -20, 0);
		EngineHost.Step(2);
		Assert.False(ta.GetBool("isPushing"));
		// Thirty calls play thirty clips, and no clip from the three given is picked twice in a
		// row.
		for (int i = 0; i < 30; i++) w.PlayWalkSound();
		var ws = toby.skeleton.GetComponent<AudioSource>().played;
		Assert.Equal(30, ws.Count);
		for (int i = 1; i < 30; i++) Assert.NotSame(ws[i - 1], ws[i]);
		// The WindGenerator added to the GM is expected to set isOnSwingPlatform and isWind.
		// Disabling it clears isWind and isWalkAnimAllowed on the next step.
		Assert.True(toby.isOnSwingPlatform && TobyAnimator.GetBool("isWind"));
		toby._GM.GetComponent<WindGenerator>().enabled = false;
		EngineHost.Step();
		Assert.False(TobyAnimator.GetBool("isWind") || TobyAnimator.GetBool("isWalkAnimAllowed"));
		// Flipped to face left, Toby is sent to the reusable startle zone at x 30 twice. Each time
		// he is thrown right faster than 15 and given back after 1.6 s, and k stays alive because
		// OneUseOnly is false.
		toby.Flip();
		for (int i = 0; i < 2; i++)
		{
			At(30, 0);
			EngineHost.Step(2);
			Assert.False(toby.enabled);
			Assert.True(TobyBody.velocity.x > 15);
			EngineHost.Run(1.6f);
			Assert.True(toby.enabled && k);
		}
	}
}
