using System;
using UnityEngine;
using Xunit;

public class HazardTests : EngineTest, IDisposable
{
	/// <summary>
	/// xUnit creates a new instance for each fact and disposes it afterwards, so NoErrors runs at
	/// the end of every fact, passing ones included.
	/// </summary>
	public void Dispose() { NoErrors(); }

	/// <summary>
	/// Set inside the build action by Scene.Level, so it is valid only after Level, or a builder
	/// that calls Scene.Level, has run.
	/// </summary>
	PlayerControllerTouchLayer toby;
	GameObject spawner;
	Rigidbody2D TobyBody { get { return toby.GetComponent<Rigidbody2D>(); } }
	Animator TobyAnimator { get { return toby.skeleton.GetComponent<Animator>(); } }
	/// <summary>
	/// The facts read this as 1 once the screen is fully covered and 0 once it is clear again.
	/// </summary>
	float Alpha { get { return toby._GM.GetComponent<Fading>().cover.color.a; } }
	/// <summary>
	/// GetInt gives 0 while the key is missing, so a fresh run counts no deaths.
	/// </summary>
	static int Deaths { get { return PlayerPrefs.GetInt("deaths"); } }

	/// <summary>
	/// The optional action runs in the same build, after toby and the spawner exist, so hazards
	/// built there can point at them.
	/// </summary>
	void Level(Action more = null)
	{
		EngineHost.Build(() =>
		{
			toby = Scene.Level();
			Scene.Add<GamecenterController>("GamecenterController");
			spawner = Scene.Make("spawner", -3, 0);
			if (more != null) more();
		});
	}
	/// <summary>
	/// w is the zone's width, passed to Scene.Zone. The AudioSource is added before the component
	/// T, which is returned.
	/// </summary>
	static T Zone<T>(float x, float w = 1) where T : Component
	{
		GameObject g = Scene.Zone(Scene.Make("hazard", x), w);
		g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}
	/// <summary>
	/// The velocity is zeroed after release, so toby stops where the walk ended instead of sliding
	/// on under the stub's ground friction.
	/// </summary>
	void Walk(float s) { EngineHost.Press(KeyCode.RightArrow); EngineHost.Run(s); EngineHost.Release(KeyCode.RightArrow); TobyBody.velocity = Vector2.zero; }
	/// <summary>
	/// Teleports toby and stops him, so the next step's trigger check sees him exactly at (x, y).
	/// </summary>
	void At(float x, float y) { toby.transform.position = new Vector3(x, y, 0); TobyBody.velocity = Vector2.zero; }
	void Doomed(RuntimePlatform pl) { PlayerPrefs.SetInt("deaths", 99); EngineHost.SetPlatform(pl); }
	void Died(int n)
	{
		Assert.Equal(n, Deaths);
		Assert.Single(EngineHost.Achievements);
		Assert.True(toby.isDeath && TobyAnimator.GetBool("Death"));
	}

	[Fact]
	public void TobyWalkingIntoDestroyer02DiesInSlowMotionAndRespawnsAtTheSpawner()
	{
		Doomed(RuntimePlatform.Android);
		Level(() =>
		{
			Destroyer02 d = Zone<Destroyer02>(1.2f);
			GameObject cam = GameObject.Find("Main Camera");
			cam.GetComponent<cameraSizer>().sizeSpeed = 1;
			// When the zone kills, it is set to send SetCameraSize with the value 2 to the main
			// camera. With sizeSpeed 1, the size is expected to read 2 right after the death.
			d.objectsToSendMessage = new[] { cam };
			d.messagesToSend = new[] { "SetCameraSize" };
			d.values = new[] { 2f };
		});
		Walk(0.5f);
		Died(100);
		// The death is expected to halve the time scale and log "Respawn".
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains("Respawn", EngineHost.Log);
		Assert.Equal(2f, Camera.main.orthographicSize);
		// Three seconds on, the cover is fully dark while toby still lies inside the zone (x above
		// 0). 0.6 s later he stands at the spawner (-3, 0) and time is back at full speed.
		EngineHost.Run(3);
		Assert.Equal(1f, Alpha);
		Assert.True(toby.transform.position.x > 0);
		EngineHost.Run(0.6f);
		Assert.Equal(new Vector3(-3, 0, 0), toby.transform.position);
		Assert.Equal(1f, Time.timeScale);
		// Two seconds later the respawn flag is on and the cover is clear, yet isDeath stays true
		// for up to 0.6 s more.
		EngineHost.Run(2);
		Assert.True(TobyAnimator.GetBool("respawn") && !TobyAnimator.GetBool("Death"));
		Assert.Equal(0f, Alpha);
		Assert.True(toby.isDeath);
		EngineHost.Run(0.6f);
		Assert.False(toby.isDeath);
	}

	[Fact]
	public void Destroyer02RestartReloadsAtFullSpeedAndAMoleFeedsTheCarnivore()
	{
		bool reloaded = false;
		// The current level name and the scene registered under it make the restart observable:
		// that scene's builder only sets reloaded.
		EngineHost.SetLevelName("Level02");
		EngineHost.AddScene("Level02", () => reloaded = true);
		GameObject mole = null;
		Animator carn = null;
		Level(() =>
		{
			Destroyer02 d = Zone<Destroyer02>(5);
			// With empty message arrays the zone messages nothing. respawnNOrestart false makes a
			// death restart the level instead of respawning toby.
			d.messagesToSend = new string[0]; d.objectsToSendMessage = new GameObject[0]; d.values = new float[0];
			d.respawnNOrestart = false;
			// The mole starts inside the zone with a collider on its child. Within two steps it is
			// expected to be deactivated, with the carnivore's flag set and its sound playing, and
			// no death counted.
			mole = Scene.Make("mole", 5, 0);
			Scene.Make("mole_body", 0, 0, mole.transform).AddComponent<BoxCollider2D>();
			carn = Scene.Add<Animator>("carnivore", 8, 5);
			d.CarnivoreAnimator = carn;
			carn.gameObject.AddComponent<AudioSource>();
		});
		EngineHost.Step(2);
		Assert.False(mole.activeSelf);
		Assert.True(carn.GetBool("isMoleEaten") && carn.GetComponent<AudioSource>().isPlaying);
		Assert.Equal(0, Deaths);
		// Toby goes in, out and in again. Exactly one death is expected over both entries, and no
		// achievement.
		At(5, 0);
		EngineHost.Step(2);
		At(0, 0);
		EngineHost.Step(2);
		At(5, 0);
		EngineHost.Step(2);
		Assert.Equal(1, Deaths);
		Assert.Empty(EngineHost.Achievements);
		Assert.True(toby.isDeath && TobyAnimator.GetBool("Death"));
		Assert.Contains("RestartLevel", EngineHost.Log);
		// The reload is expected between 4.8 and 5.0 s after the death, at half speed until then
		// and at full speed after.
		EngineHost.Run(4.8f);
		Assert.False(reloaded);
		Assert.Equal(0.5f, Time.timeScale);
		EngineHost.Run(0.2f);
		Assert.True(reloaded);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TobyInADestroyerRespawnsAtTheKeysSpawnerWhileHeCarriesTheKey()
	{
		Doomed(RuntimePlatform.IPhonePlayer);
		GameObject key = null;
		Level(() =>
		{
			destroyer d = Zone<destroyer>(1.2f);
			d.spawner = spawner;
			// This alternative spawner at (8, 2) is where toby is expected to respawn while he
			// carries the key.
			d.alternativeSpawner = Scene.Make("alt", 8, 2);
			d.objectToRespawn = toby.gameObject;
			d.animSkeleton = toby.skeleton;
			d.respawnDelay = 1;
			d.respawn = d.death = true;
			Transform t = toby.skeleton.transform;
			// Builds a chain of children under toby's skeleton ending in SwitchLock_Key. That last
			// object counts as the carried key while it is active.
			foreach (string n in "root/telo/bone7/bone8/bone9/slot [ruka2]/ruka/SwitchLock_Key".Split('/')) t = Scene.Make(n, 0, 0, t).transform;
			key = t.gameObject;
		});
		Walk(0.5f);
		Died(100);
		Assert.Equal(0.5f, Time.timeScale);
		// After 1 s the cover is dark with toby still in the zone. 1.8 s later he stands at (8, 2)
		// at full speed but is still marked dead, and after 1.5 s more he is alive.
		EngineHost.Run(1);
		Assert.Equal(1f, Alpha);
		Assert.True(toby.transform.position.x > 0);
		EngineHost.Run(1.8f);
		Assert.Equal(new Vector3(8, 2, 0), toby.transform.position);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(toby.isDeath);
		EngineHost.Run(1.5f);
		Assert.False(toby.isDeath);
		Assert.True(TobyAnimator.GetBool("respawn"));
		Assert.Equal(0f, Alpha);
		// With the key deactivated, the next death (the 101st) respawns toby at the regular
		// spawner (-3, 0).
		key.SetActive(false);
		At(1.2f, 0);
		EngineHost.Run(3.2f);
		Assert.Equal(101, Deaths);
		Assert.Equal(new Vector3(-3, 0, 0), toby.transform.position);
	}

	[Fact]
	public void DestroyerMovingToTheNextLevelLoadsItAtFullSpeed()
	{
		// Runs once without death and once with it. Either way the next level loads between 1.6
		// and 1.8 s, and only a dying toby gets the Death flag and the dark cover.
		foreach (bool death in new[] { false, true })
		{
			EngineHost.Reset();
			Level(() =>
			{
				destroyer d = Zone<destroyer>(1.2f);
				d.spawner = spawner;
				d.objectToRespawn = toby.gameObject;
				d.animSkeleton = toby.skeleton;
				d.respawnDelay = 1;
				d.moveToNextLevel = true;
				d.death = death;
				d.nextLevelName = "Level07";
			});
			Walk(0.5f);
			Assert.Equal(0.5f, Time.timeScale);
			Assert.Equal(death, toby.isDeath && TobyAnimator.GetBool("Death"));
			EngineHost.Run(1.6f);
			Assert.Equal("", Application.loadedLevelName);
			Assert.Equal(death ? 1f : 0f, Alpha);
			EngineHost.Run(0.2f);
			Assert.Equal("Level07", Application.loadedLevelName);
			Assert.Equal(1f, Time.timeScale);
		}
	}

	[Fact]
	public void KillZonesDestroyWhatEntersAndTheHundredthDeathReportsThePlatformsAchievement()
	{
		// Each pass starts at 98 deaths. The two objects named toby bring the count to 100, the
		// rock adds none, and all three are destroyed. Reaching 100 reports that platform's
		// achievement id, and LinuxPlayer reports none.
		var cases = new[] { (RuntimePlatform.IPhonePlayer, "grp.toby.0005"), (RuntimePlatform.Android, "CgkIqPyr244dEAIQBQ"), (RuntimePlatform.LinuxPlayer, null) };
		foreach (var (pl, id) in cases)
		{
			EngineHost.Reset();
			EngineHost.SetPlatform(pl);
			PlayerPrefs.SetInt("deaths", 98);
			EngineHost.Build(() =>
			{
				Scene.Add<GamecenterController>("GamecenterController");
				Zone<simpleDestroyer>(0);
				foreach (string n in new[] { "toby", "toby", "rock" }) Scene.Add<BoxCollider2D>(n);
			});
			EngineHost.Step(2);
			Assert.Equal(100, Deaths);
			Assert.Null(GameObject.Find("toby") ?? GameObject.Find("rock"));
			if (id == null) Assert.Empty(EngineHost.Achievements); else Assert.Equal(new[] { id }, EngineHost.Achievements);
		}
		// Here the rock is the zone's objectToRespawn. With toby and the rock both moved into the
		// zone, only the rock is expected to go, and time stays at full speed.
		EngineHost.Reset();
		GameObject rock = null;
		Level(() =>
		{
			destroyer d = Zone<destroyer>(5);
			d.spawner = spawner;
			d.objectToRespawn = rock = Scene.Add<BoxCollider2D>("rock", 5, 5).gameObject;
			d.animSkeleton = toby.skeleton;
		});
		EngineHost.Step(2);
		At(5, 0);
		rock.transform.position = new Vector3(5, 0, 0);
		EngineHost.Step(2);
		Assert.False(rock);
		Assert.True(toby);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void TobyWalkingIntoTheLaserBeamDiesOnceAndRespawns()
	{
		Doomed(RuntimePlatform.OSXPlayer);
		Laser l = null;
		LineRenderer lr = null;
		Level(() => l = Beam(out lr));
		// Before toby arrives, the beam runs from the laser at (2, 3), which is turned -90° to
		// point down, to its end marker at (2, -3).
		EngineHost.Step();
		Assert.Equal(new Vector3(2, -3, 0), lr.positions[1]);
		// After 1.7 s of walking, the beam is expected to stop at (2, 0.5), with the sparks moved
		// to that point and the laser's sound playing.
		Walk(1.7f);
		Died(100);
		Assert.Equal(new Vector3(2, 0.5f, 0), lr.positions[1]);
		Assert.Equal(lr.positions[1], l.endParticles.transform.position);
		Assert.True(l.GetComponent<AudioSource>().isPlaying);
		// The cover is dark 1.5 s after the death while toby is still past x 1.5. 0.3 s later he
		// is at the spawner and alive.
		EngineHost.Run(1.5f);
		Assert.Equal(1f, Alpha);
		Assert.True(toby.transform.position.x > 1.5f);
		EngineHost.Run(0.3f);
		Assert.Equal(new Vector3(-3, 0, 0), toby.transform.position);
		Assert.False(toby.isDeath);
		// Back in the beam, the next death (the 101st) is expected between 2.4 and 2.6 s later,
		// not at once.
		At(2, 0);
		EngineHost.Run(2.4f);
		Assert.Equal(100, Deaths);
		EngineHost.Run(0.2f);
		Assert.Equal(101, Deaths);
	}

	Laser Beam(out LineRenderer lr)
	{
		Laser l = Scene.Add<Laser>("laser", 2, 3);
		l.transform.eulerAngles = new Vector3(0, 0, -90);
		lr = l.gameObject.AddComponent<LineRenderer>();
		l.gameObject.AddComponent<AudioSource>();
		// As a layer mask, 1 selects layer 0 alone (1 << 0).
		l.layers = 1;
		l.start = l.transform;
		l.end = Scene.Make("beamEnd", 2, -3).transform;
		l.endParticles = Scene.Make("sparks");
		return l;
	}

	[Fact]
	public void ARestartingLaserStoresTheCheckpointThatTheReloadedLevelStartsTobyAt()
	{
		EngineHost.SetLevelName("Level15");
		// The same builder serves as both the current scene and the registered Level15, so the
		// restart reloads an identical level.
		Action level = () =>
		{
			toby = Scene.Level();
			Scene.Add<GamecenterController>("GamecenterController");
			Laser l = Beam(out LineRenderer lr);
			l.respawnNOrestart = false;
			// a sits on the laser's object and names its spawner "checkpoint". b sits on another
			// object with a spawner of its own. The stored name is expected to be a's.
			L15_PlayerPrefsDestroyer a = l.gameObject.AddComponent<L15_PlayerPrefsDestroyer>(), b = Scene.Add<L15_PlayerPrefsDestroyer>("other");
			a.findSpawnerNamed = "checkpoint";
			b.spawner = Scene.Make("checkpoint2", 9, 9);
			Scene.Make("checkpoint", 5, 2);
			a.changePositonAfterRestart = b.changePositonAfterRestart = true;
		};
		EngineHost.AddScene("Level15", level);
		EngineHost.Build(level);
		Walk(1.7f);
		Assert.Equal("checkpoint", PlayerPrefs.GetString("changePositionSpawner"));
		Assert.Equal(1, PlayerPrefs.GetInt("changePositionAfterLoad"));
		Assert.True(toby.isDeath && TobyAnimator.GetBool("Death"));
		// The cover is dark 2.2 s after the death. 0.2 s later the reloaded level has put toby at
		// the checkpoint (5, 2) and set the flag back to 0.
		EngineHost.Run(2.2f);
		Assert.Equal(1f, Alpha);
		EngineHost.Run(0.2f);
		Assert.Equal(new Vector3(5, 2, 0), toby.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("changePositionAfterLoad"));
		// A further plain load finds the flag at 0, so toby starts at (0, 0).
		Application.LoadLevel("Level15");
		EngineHost.Step(2);
		Assert.Equal(new Vector3(0, 0, 0), toby.transform.position);
	}

	[Fact]
	public void TheTurretSwingsBetweenItsAnglesAndThePlainBeamEndsAtWhatItHits()
	{
		Laser04Controller t = null;
		LineRenderer lr = null;
		GameObject box = null;
		Animator a = null;
		EngineHost.Build(() =>
		{
			t = Scene.Add<Laser04Controller>("turretBase");
			a = Scene.Make("skeleton", 0, 0, Scene.Make("evilToby_laser", 0, 0, t.transform).transform).AddComponent<Animator>();
			t.laserTurret = Scene.Make("turret", 0, 0, t.transform).transform;
			t.rotateMin = -30; t.rotateMax = 30; t.turnSpeed = 60; t.repeatTime = 2;
			lr = Scene.Add<LineRenderer>("beam", 0, 10);
			lr.gameObject.AddComponent<LaserController>();
			box = Scene.Add<BoxCollider2D>("box", 5, 10).gameObject;
		});
		// Turning at 60° per second, 0.3 s gives -18°, read as 342 because eulerAngles.z lies in
		// 0–360. By 0.8 s the turret has stopped at rotateMin (-30, read as 330) and the turning
		// flag is off.
		EngineHost.Run(0.3f);
		Assert.Equal(342f, t.laserTurret.eulerAngles.z, 1);
		Assert.True(a.GetBool("isLaserTurning"));
		EngineHost.Run(0.5f);
		Assert.Equal(330f, t.laserTurret.eulerAngles.z, 1);
		Assert.False(a.GetBool("isLaserTurning"));
		// After 2.3 s more it rests at rotateMax, 30°.
		EngineHost.Run(2.3f);
		Assert.Equal(30f, t.laserTurret.eulerAngles.z, 1);
		// The beam starts at its own position (0, 10) and ends on the near face of the unit box
		// centred at x 5: 5 - 0.5 = 4.5. With the box destroyed, it is expected to end at (1, 10).
		Assert.Equal(new Vector3(0, 10, 0), lr.positions[0]);
		Assert.Equal(new Vector3(4.5f, 10, 0), lr.positions[1]);
		UnityEngine.Object.Destroy(box);
		EngineHost.Step(2);
		Assert.Equal(new Vector3(1, 10, 0), lr.positions[1]);
	}

	[Fact]
	public void AHiddenTobyIsSafeFromTheDogUntilHeLeavesTheHidingPlace()
	{
		Doomed(RuntimePlatform.tvOS);
		SpriteRenderer r = null;
		GameObject dog = null;
		Level(() =>
		{
			L20_HidingPlaces h = Zone<L20_HidingPlaces>(1.5f);
			r = h.gameObject.AddComponent<SpriteRenderer>();
			h.playerController = toby;
			dog = Zone<L20_dogDestroyer>(20).gameObject;
		});
		// After 1.2 s of walking, toby is hidden and the hiding place's sprite is partly
		// transparent. The dog placed on him then kills nobody, so the count stays at 99.
		Walk(1.2f);
		Assert.True(toby.isHided);
		Assert.InRange(r.color.a, 0.6f, 0.8f);
		dog.transform.position = toby.transform.position;
		EngineHost.Step(2);
		Assert.Equal(99, Deaths);
		dog.transform.position = new Vector3(20, 0, 0);
		// Walking on for 1.5 s takes him out of hiding. The dog now brings the hundredth death,
		// and two seconds later toby is back at the spawner, alive, with the sprite nearly opaque
		// again.
		Walk(1.5f);
		Assert.False(toby.isHided);
		dog.transform.position = toby.transform.position;
		EngineHost.Step(2);
		Died(100);
		EngineHost.Run(2);
		Assert.Equal(new Vector3(-3, 0, 0), toby.transform.position);
		Assert.False(toby.isDeath);
		Assert.True(r.color.a > 0.95f);
	}

	[Fact]
	public void ASpikeKillsOnceUntilItsRespawnAndADebugSpikeOnlyLogs()
	{
		L15_spike s = null;
		Level(() =>
		{
			// The debugOnly spike at 10 only logs the hit. The spike at 5 sends two SetCameraSize
			// messages, 0 and then 2, and the size is expected to end at 2.
			Zone<L15_spike>(10).debugOnly = true;
			s = Zone<L15_spike>(5);
			GameObject cam = GameObject.Find("Main Camera");
			cam.GetComponent<cameraSizer>().sizeSpeed = 1;
			s.objectsToSendMessage = new[] { cam, cam };
			s.messagesToSend = new[] { "SetCameraSize", "SetCameraSize" };
			s.values = new[] { 0, 2f };
		});
		At(10, 0);
		EngineHost.Step(2);
		Assert.Contains("toby hit spike!", EngineHost.Log);
		Assert.False(TobyAnimator.GetBool("Death"));
		// In, out and in again: the spike's sound plays once, so it kills once.
		At(5, 0);
		EngineHost.Step(2);
		At(0, 0);
		EngineHost.Step(2);
		At(5, 0);
		EngineHost.Step(2);
		Assert.True(TobyAnimator.GetBool("Death"));
		Assert.Single(s.GetComponent<AudioSource>().played);
		Assert.Equal(2f, Camera.main.orthographicSize);
		// 1.6 s after the death, the cover is dark and the respawn flag is set. 0.3 s later toby
		// is at the spawner, and entering the spike again then plays its sound a second time.
		EngineHost.Run(1.6f);
		Assert.Equal(1f, Alpha);
		Assert.True(TobyAnimator.GetBool("respawn"));
		EngineHost.Run(0.3f);
		Assert.Equal(new Vector3(-3, 0, 0), toby.transform.position);
		At(5, 0);
		EngineHost.Step(2);
		Assert.Equal(2, s.GetComponent<AudioSource>().played.Count);
	}

	[Fact]
	public void AFadeZoneDarkensTheScreenAfterItsDelayAndClearsItAgain()
	{
		Level(() =>
		{
			fadeOut f = Zone<fadeOut>(1.2f);
			f._GM = toby._GM;
			f.delay = 2;
			f.FadeOutSpeedMultiplyer = 2;
			f.FadeInSpeedMultiplyer = 1;
		});
		// 2.2 s after the walk starts, the cover is still clear. 0.8 s later it is fully dark, 1.5
		// s on it is partly clear, and 1.3 s after that it is fully clear.
		Walk(2.2f);
		Assert.Equal(0f, Alpha);
		EngineHost.Run(0.8f);
		Assert.Equal(1f, Alpha);
		EngineHost.Run(1.5f);
		Assert.InRange(Alpha, 0.5f, 0.95f);
		EngineHost.Run(1.3f);
		Assert.Equal(0f, Alpha);
	}

	[Fact]
	public void TheBowShotFiresTheArrowTrapWhichReloadsForTheNextShot()
	{
		evilToby_bowShot b = null;
		ArrowTrap t = null;
		Transform ar = null;
		EngineHost.Build(() =>
		{
			b = Scene.Add<evilToby_bowShot>("evilToby");
			b.bowAnim = b.gameObject.AddComponent<Animator>();
			b.arrowTrap = t = Scene.Add<ArrowTrap>("arrowTrap", 10, 0);
			t.gameObject.AddComponent<Animator>();
			t.gameObject.AddComponent<AudioSource>();
			t.particles = t.gameObject.AddComponent<ParticleSystem>();
			t.arrow = ar = Scene.Make("arrow", 0, 0, t.transform).transform;
			ar.gameObject.AddComponent<BoxCollider2D>().enabled = false;
			ar.gameObject.AddComponent<SpriteRenderer>().enabled = false;
			t.posA = Scene.Make("posA", 0, 0, t.transform).transform;
			t.posB = Scene.Make("posB", -5, 0, t.transform).transform;
			t.speed = 10;
			t.reload = true;
			t.reloadDelay = 2;
		});
		SpriteRenderer s = ar.GetComponent<SpriteRenderer>();
		BoxCollider2D c = ar.GetComponent<BoxCollider2D>();
		// The trap is expected to fire between 1.1 and 1.3 s after ShootArrow. Only then are the
		// arrow's sprite and collider on, the particles playing and the shot flag set.
		b.ShootArrow();
		Assert.True(b.bowAnim.GetBool("shoot"));
		EngineHost.Run(1.1f);
		Assert.False(s.enabled || c.enabled);
		EngineHost.Run(0.2f);
		Assert.True(s.enabled && c.enabled && t.particles.isPlaying && t.GetComponent<Animator>().GetBool("shot"));
		Assert.True(ar.localPosition.x < 0);
		// Travelling from posA at local x 0 to posB at -5 at speed 10 takes 0.5 s. After that the
		// arrow rests at -5 with its collider off.
		EngineHost.Run(0.5f);
		Assert.False(c.enabled);
		Assert.Equal(-5f, ar.localPosition.x);
		// Triggering the fired trap plays one sound and hides the arrow as it moves back toward 0,
		// which it reaches within 1 s more. The next trigger then fires within a single step,
		// giving the second sound.
		t.trigger = true;
		EngineHost.Run(1.6f);
		Assert.Single(t.GetComponent<AudioSource>().played);
		Assert.False(s.enabled);
		Assert.True(ar.localPosition.x > -5);
		EngineHost.Run(1);
		Assert.True(s.enabled);
		Assert.Equal(0f, ar.localPosition.x);
		t.trigger = true;
		EngineHost.Step();
		Assert.Equal(2, t.GetComponent<AudioSource>().played.Count);
	}

	[Fact]
	public void TheFallTrapAndThePressCycleBetweenTheirEnds()
	{
		L04_fallTrap f = null;
		roofPress01 r = null;
		AudioClip up = new AudioClip(), hit = new AudioClip();
		EngineHost.Build(() =>
		{
			f = Scene.Add<L04_fallTrap>("fallTrap");
			Scene.Make("posA", 0, 0, f.transform);
			Scene.Make("posB", 0, -3, f.transform);
			Scene.Make("Trap", 0, 0, f.transform);
			f.gameObject.AddComponent<AudioSource>();
			f.particles = f.gameObject.AddComponent<ParticleSystem>();
			f.moveSpeedUp = 1; f.moveSpeedDown = 10; f.delayUp = 4; f.delayDown = 2; f.startDelay = 0.5f; f.particleDelay = 0.3f;
			f.pressUpLoop = up; f.pressHitGround = hit;
			r = Scene.Add<roofPress01>("roof", 20);
			r.gameObject.AddComponent<AudioSource>();
			r.press = Scene.Make("press", 20, 10);
			r.posA = Scene.Make("top", 20, 10);
			r.posB = Scene.Make("bottom", 20, 6);
			r.speed = 8; r.delay = 0.5f; r.audioClips = new[] { up, hit };
		});
		Transform tr = f.transform.Find("Trap"), pr = r.press.transform;
		AudioSource a = f.GetComponent<AudioSource>();
		var rp = r.GetComponent<AudioSource>().played;
		// RunPress is called twice in a row. The clip list later shows only up, hit, up, so the
		// second call starts no extra cycle.
		EngineHost.Step();
		r.RunPress();
		r.RunPress();
		// At 0.4 s the trap and the press are both still at their starts. By 0.9 s the trap has
		// dropped 3 units at speed 10 (0.3 s) and plays the non-looping hit clip with particles,
		// and the press is partway down toward 6.
		EngineHost.Run(0.4f);
		Assert.Equal(0f, tr.localPosition.y);
		Assert.Equal(10f, pr.position.y);
		EngineHost.Run(0.5f);
		Assert.Equal(-3f, tr.localPosition.y);
		Assert.True(f.particles.isPlaying && a.clip == hit && !a.loop && a.isPlaying);
		Assert.Equal(new[] { up, hit }, rp);
		Assert.InRange(pr.position.y, 6.1f, 7.5f);
		// 2.1 s on, the trap is rising at moveSpeedUp 1 with the looping up clip, and the press is
		// back at the top. After 2.6 s more the trap is home with its sound stopped, and 1 s later
		// it is falling again.
		EngineHost.Run(2.1f);
		Assert.Equal(-2.5f, tr.localPosition.y, 1);
		Assert.True(a.clip == up && a.loop && a.isPlaying);
		Assert.Equal(new[] { up, hit, up }, rp);
		Assert.Equal(new Vector3(20, 10, 0), pr.position);
		EngineHost.Run(2.6f);
		Assert.Equal(0f, tr.localPosition.y);
		Assert.False(a.isPlaying);
		EngineHost.Run(1);
		Assert.True(tr.localPosition.y < 0);
	}

	[Fact]
	public void SawsSpawnMoveAndSpinAndTheTurningTrapsArrowsStickInTheGround()
	{
		L18_sawSpawner sp = null;
		L07_saw01 saw = null;
		GameObject sawPF = EngineHost.Prefab("saw", g =>
		{
			L18_015_sawMover m = g.AddComponent<L18_015_sawMover>();
			m.direction = -3; m.moveSpeed = 2; m.destroyDelay = 1;
		});
		GameObject arrowPF = EngineHost.Prefab("arrow", g =>
		{
			Scene.Zone(g, 0.2f, 0.2f).AddComponent<Rigidbody2D>();
			g.AddComponent<ArrowPFMover>().destroyer = Scene.Zone(Scene.Make("hit", 0, 0, g.transform), 0.2f, 0.2f).GetComponent<BoxCollider2D>();
		});
		EngineHost.Build(() =>
		{
			sp = Scene.Add<L18_sawSpawner>("sawSpawner", 0, 5);
			sp.sawPF = sawPF.transform;
			sp.respawnDelay = 0.5f;
			saw = Scene.Add<L07_saw01>("saw01", 10);
			saw.speed = 90;
			ArrowTrap3 t = Scene.Add<ArrowTrap3>("trap3", 20, 5);
			t.arrowPF = arrowPF.GetComponent<Rigidbody2D>();
			t.arrowSpawner = t.transform;
			t.shotTimer = 0.5f; t.moveSpeed = 250;
			Scene.Add<BoxCollider2D>("_BlackGround", 20);
		});
		Func<L18_015_sawMover[]> saws = () => sp.GetComponentsInChildren<L18_015_sawMover>(false);
		// Nothing spawns in the first 0.95 s, neither saw nor arrow. By 1.3 s one saw exists,
		// mirrored (scale x -1) and 0.5–0.7 along. saw01 has turned 90° per second of Time.time,
		// and the arrow moves straight down at 5 with no parent.
		EngineHost.Run(0.95f);
		Assert.Empty(saws());
		Assert.Null(GameObject.Find("arrow(Clone)"));
		EngineHost.Run(0.35f);
		L18_015_sawMover s1 = Assert.Single(saws());
		Assert.Equal(-1f, s1.transform.localScale.x);
		Assert.InRange(s1.transform.localPosition.x, 0.5f, 0.7f);
		Assert.Equal(90 * Time.time, saw.transform.eulerAngles.z, 1);
		Rigidbody2D ar = GameObject.Find("arrow(Clone)").GetComponent<Rigidbody2D>();
		Assert.Equal(-5f, ar.velocity.y, 3);
		Assert.Null(ar.transform.parent);
		// 0.8 s later a second saw has spawned and the first is destroyed. The arrow is kinematic
		// with both its colliders off.
		EngineHost.Run(0.8f);
		Assert.Equal(2, saws().Length);
		Assert.False(s1);
		Assert.True(ar.isKinematic);
		Assert.False(ar.GetComponent<BoxCollider2D>().enabled || ar.GetComponent<ArrowPFMover>().destroyer.enabled);
		// With isRunning off, the saw's angle stays put over five steps.
		saw.isRunning = false;
		float z = saw.transform.eulerAngles.z;
		EngineHost.Step(5);
		Assert.Equal(z, saw.transform.eulerAngles.z);
	}

	[Fact]
	public void TheSpikesButtonDropsTheSpikesOnceWhenPressedWithSomeoneOnIt()
	{
		_GAME_SETTINGS.touchControll = false;
		spikesButton b = null;
		GameObject crate = null;
		EngineHost.Build(() =>
		{
			b = Scene.Zone(Scene.Make("button")).AddComponent<spikesButton>();
			b.spikes = Scene.Add<Animation>("spikes").gameObject;
			b.buttonShadow = Scene.Add<SpriteRenderer>("shadow").gameObject;
			b.hintArrow = Scene.Add<SpriteRenderer>("hint").gameObject;
			crate = Scene.Add<BoxCollider2D>("crate", 5).gameObject;
		});
		SpriteRenderer sh = b.buttonShadow.GetComponent<SpriteRenderer>(), h = b.hintArrow.GetComponent<SpriteRenderer>();
		Animation an = b.spikes.GetComponent<Animation>();
		// A press with nobody on the button plays nothing. With the crate on the button, the hint
		// shows and the shadow hides, and a press then drops the spikes and swaps the two back.
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step();
		Assert.Null(an.played);
		crate.transform.position = new Vector3(0, 0, 0);
		EngineHost.Step();
		Assert.True(h.enabled && !sh.enabled);
		EngineHost.PressButton("ButtonDown");
		EngineHost.Step();
		Assert.Equal("spikesDown", an.played);
		Assert.True(sh.enabled && !h.enabled);
		// The crate leaving and returning does not bring the hint back, so the spikes drop only
		// once.
		crate.transform.position = new Vector3(5, 0, 0);
		EngineHost.Step();
		crate.transform.position = new Vector3(0, 0, 0);
		EngineHost.Step();
		Assert.True(sh.enabled && !h.enabled);
	}

	[Fact]
	public void TobysGrenadeExplodesAfterItsDelayAndTheBoxTakesTwoBlasts()
	{
		GameObject ex = EngineHost.Prefab("explosion", g => Scene.Zone(g));
		GameObject gr = EngineHost.Prefab("grenade", g => g.AddComponent<GrenadeController>().explosionPF = ex);
		gr.AddComponent<Rigidbody2D>();
		bomberman_boxDestroyer box = null;
		Level(() =>
		{
			toby_grenadeLauncher l = toby.gameObject.AddComponent<toby_grenadeLauncher>();
			l.toby = toby;
			l.grenadePF = gr.GetComponent<Rigidbody2D>();
			l.direction = new Vector2(4, 6);
			l.timer = 0.5f;
			box = Scene.Add<bomberman_boxDestroyer>("box", 2, 3);
			box.gameObject.AddComponent<BoxCollider2D>();
		});
		EngineHost.Step();
		// Toby is flipped before the second and third throws, so velocity x is -4 only for i == 1
		// and 4 again for the third throw.
		for (int i = 0; i < 3; i++)
		{
			if (i > 0) toby.Flip();
			EngineHost.PressButton("USE");
			// The first press reaches both input paths in the same frame.
			if (i == 0) UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetButtonDown("USE");
			EngineHost.Step();
			Rigidbody2D g = GameObject.Find("grenade(Clone)").GetComponent<Rigidbody2D>();
			Assert.Equal(new Vector2(i == 1 ? -4 : 4, 6), g.velocity);
			Assert.Equal(-1200f, g.angularVelocity);
			// With timer 0.5, there is no explosion at 0.45 s. By 0.55 s the grenade is gone and
			// the explosion lies about 2 units out on the side the throw went.
			EngineHost.Run(0.45f);
			Assert.Null(GameObject.Find("Destroyer"));
			EngineHost.Run(0.1f);
			Assert.False(g);
			GameObject d = GameObject.Find("Destroyer");
			Assert.Equal(i == 1 ? -2 : 2, d.transform.position.x, 0);
			// Renaming lets the next throw's Find return the new explosion. The box at x 2 is in
			// the first and third blasts only, so it has 1 life after the first two throws and is
			// gone after the third.
			d.name = "blast";
			if (i < 2) Assert.Equal(1, box.lives);
		}
		Assert.False(box);
	}

	[Fact]
	public void CleanupZonesRemoveOnlyWhatTheyShould()
	{
		CloudDestroyer c = null;
		GameObject cloud = null, et = null, other = null, dust = null;
		EngineHost.Build(() =>
		{
			c = Scene.Zone(Scene.Make("clouds")).AddComponent<CloudDestroyer>();
			cloud = Scene.Add<BoxCollider2D>("cloud").gameObject;
			Scene.Zone(Scene.Make("evilEnd", 10)).AddComponent<evilTobyDestroyer>();
			et = Scene.Add<BoxCollider2D>("evilToby", 10).gameObject;
			other = Scene.Add<BoxCollider2D>("toby", 10).gameObject;
			dust = Scene.Add<destroyByTime>("dust").gameObject;
			dust.GetComponent<destroyByTime>().time = 1;
		});
		// After 0.9 s only evilToby has gone from the zone at 10. The other toby stays, and the
		// cloud and the dust (time 1) are still there.
		EngineHost.Run(0.9f);
		Assert.True(cloud && other && dust);
		Assert.False(et);
		// With destroy set, the cloud leaving and re-entering the cloud zone removes it. By then,
		// past 1 s, the dust has gone too.
		c.destroy = true;
		cloud.transform.position = new Vector3(5, 0, 0);
		EngineHost.Step();
		cloud.transform.position = new Vector3(0, 0, 0);
		EngineHost.Run(0.2f);
		Assert.False(cloud || dust);
	}
}
