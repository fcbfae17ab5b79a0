using System;
using UnityEngine;
using Xunit;

public class HazardTests : EngineTest, IDisposable
{
	public void Dispose() { Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error: ")); }

	PlayerControllerTouchLayer p;
	GameObject sp;
	Rigidbody2D Rb { get { return p.GetComponent<Rigidbody2D>(); } }
	Animator An { get { return p.skeleton.GetComponent<Animator>(); } }
	float Alpha { get { return p._GM.GetComponent<Fading>().alpha; } }
	static int Deaths { get { return PlayerPrefs.GetInt("deaths"); } }

	void Lv(Action more = null)
	{
		EngineHost.Build(() =>
		{
			p = Scene.Level();
			Scene.Add<GamecenterController>("GamecenterController");
			sp = Scene.Make("spawner", -3, 0);
			if (more != null) more();
		});
	}
	static T Z<T>(float x, float w = 1) where T : Component
	{
		GameObject g = Scene.Zone(Scene.Make("hazard", x), w);
		g.AddComponent<AudioSource>();
		return g.AddComponent<T>();
	}
	void Walk(float s) { EngineHost.Press(KeyCode.RightArrow); EngineHost.Run(s); EngineHost.Release(KeyCode.RightArrow); Rb.velocity = Vector2.zero; }
	void At(float x, float y) { p.transform.position = new Vector3(x, y, 0); Rb.velocity = Vector2.zero; }
	void Doomed(RuntimePlatform pl) { PlayerPrefs.SetInt("deaths", 99); EngineHost.SetPlatform(pl); }
	void Died(int n)
	{
		Assert.Equal(n, Deaths);
		Assert.Single(EngineHost.Achievements);
		Assert.True(p.isDeath && An.GetBool("Death"));
	}

	[Fact]
	public void TobyWalkingIntoDestroyer02DiesInSlowMotionAndRespawnsAtTheSpawner()
	{
		Doomed(RuntimePlatform.Android);
		Lv(() =>
		{
			Destroyer02 d = Z<Destroyer02>(1.2f);
			GameObject cam = GameObject.Find("Main Camera");
			cam.GetComponent<cameraSizer>().sizeSpeed = 1;
			d.objectsToSendMessage = new[] { cam };
			d.messagesToSend = new[] { "SetCameraSize" };
			d.values = new[] { 2f };
		});
		Walk(0.5f);
		Died(100);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Contains("Respawn", EngineHost.Log);
		Assert.Equal(2f, Camera.main.orthographicSize);
		EngineHost.Run(3);
		Assert.Equal(1f, Alpha);
		Assert.True(p.transform.position.x > 0);
		EngineHost.Run(0.6f);
		Assert.Equal(new Vector3(-3, 0, 0), p.transform.position);
		Assert.Equal(1f, Time.timeScale);
		EngineHost.Run(2);
		Assert.True(An.GetBool("respawn") && !An.GetBool("Death"));
		Assert.Equal(0f, Alpha);
		Assert.True(p.isDeath);
		EngineHost.Run(0.6f);
		Assert.False(p.isDeath);
	}

	[Fact]
	public void Destroyer02RestartReloadsAtFullSpeedAndAMoleFeedsTheCarnivore()
	{
		bool reloaded = false;
		EngineHost.SetLevelName("Level02");
		EngineHost.AddScene("Level02", () => reloaded = true);
		GameObject mole = null;
		Animator carn = null;
		Lv(() =>
		{
			Destroyer02 d = Z<Destroyer02>(5);
			d.messagesToSend = new string[0]; d.objectsToSendMessage = new GameObject[0]; d.values = new float[0];
			d.respawnNOrestart = false;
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
		At(5, 0);
		EngineHost.Step(2);
		At(0, 0);
		EngineHost.Step(2);
		At(5, 0);
		EngineHost.Step(2);
		Assert.Equal(1, Deaths);
		Assert.Empty(EngineHost.Achievements);
		Assert.True(p.isDeath && An.GetBool("Death"));
		Assert.Contains("RestartLevel", EngineHost.Log);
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
		Lv(() =>
		{
			destroyer d = Z<destroyer>(1.2f);
			d.spawner = sp;
			d.alternativeSpawner = Scene.Make("alt", 8, 2);
			d.objectToRespawn = p.gameObject;
			d.animSkeleton = p.skeleton;
			d.respawnDelay = 1;
			d.respawn = d.death = true;
			Transform t = p.skeleton.transform;
			foreach (string n in "root/telo/bone7/bone8/bone9/slot [ruka2]/ruka/SwitchLock_Key".Split('/')) t = Scene.Make(n, 0, 0, t).transform;
			key = t.gameObject;
		});
		Walk(0.5f);
		Died(100);
		Assert.Equal(0.5f, Time.timeScale);
		EngineHost.Run(1);
		Assert.Equal(1f, Alpha);
		Assert.True(p.transform.position.x > 0);
		EngineHost.Run(1.8f);
		Assert.Equal(new Vector3(8, 2, 0), p.transform.position);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(p.isDeath);
		EngineHost.Run(1.5f);
		Assert.False(p.isDeath);
		Assert.True(An.GetBool("respawn"));
		Assert.Equal(0f, Alpha);
		key.SetActive(false);
		At(1.2f, 0);
		EngineHost.Run(3.2f);
		Assert.Equal(101, Deaths);
		Assert.Equal(new Vector3(-3, 0, 0), p.transform.position);
	}

	[Fact]
	public void DestroyerMovingToTheNextLevelLoadsItAtFullSpeed()
	{
		foreach (bool death in new[] { false, true })
		{
			EngineHost.Reset();
			Lv(() =>
			{
				destroyer d = Z<destroyer>(1.2f);
				d.spawner = sp;
				d.objectToRespawn = p.gameObject;
				d.animSkeleton = p.skeleton;
				d.respawnDelay = 1;
				d.moveToNextLevel = true;
				d.death = death;
				d.nextLevelName = "Level07";
			});
			Walk(0.5f);
			Assert.Equal(0.5f, Time.timeScale);
			Assert.Equal(death, p.isDeath && An.GetBool("Death"));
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
		string apple = "grp.toby.0005";
		var cases = new[] { (RuntimePlatform.IPhonePlayer, apple), (RuntimePlatform.OSXPlayer, apple), (RuntimePlatform.tvOS, apple),
			(RuntimePlatform.Android, "CgkIqPyr244dEAIQBQ"), (RuntimePlatform.LinuxPlayer, null) };
		foreach (var (pl, id) in cases)
		{
			EngineHost.Reset();
			EngineHost.SetPlatform(pl);
			PlayerPrefs.SetInt("deaths", 98);
			EngineHost.Build(() =>
			{
				Scene.Add<GamecenterController>("GamecenterController");
				Z<simpleDestroyer>(0);
				foreach (string n in new[] { "toby", "toby", "rock" }) Scene.Add<BoxCollider2D>(n);
			});
			EngineHost.Step(2);
			Assert.Equal(100, Deaths);
			Assert.Null(GameObject.Find("toby") ?? GameObject.Find("rock"));
			if (id == null) Assert.Empty(EngineHost.Achievements); else Assert.Equal(new[] { id }, EngineHost.Achievements);
		}
		EngineHost.Reset();
		GameObject rock = null;
		Lv(() =>
		{
			destroyer d = Z<destroyer>(5);
			d.spawner = sp;
			d.objectToRespawn = rock = Scene.Add<BoxCollider2D>("rock", 5, 5).gameObject;
			d.animSkeleton = p.skeleton;
		});
		EngineHost.Step(2);
		At(5, 0);
		rock.transform.position = new Vector3(5, 0, 0);
		EngineHost.Step(2);
		Assert.False(rock);
		Assert.True(p);
	}

	[Fact]
	public void TobyWalkingIntoTheLaserBeamDiesOnceAndRespawns()
	{
		Doomed(RuntimePlatform.OSXPlayer);
		Laser l = null;
		LineRenderer lr = null;
		Lv(() => l = Beam(out lr));
		EngineHost.Step();
		Assert.Equal(new Vector3(2, -3, 0), lr.positions[1]);
		Walk(1.7f);
		Died(100);
		Assert.Equal(new Vector3(2, 0.5f, 0), lr.positions[1]);
		Assert.Equal(lr.positions[1], l.endParticles.transform.position);
		Assert.True(l.GetComponent<AudioSource>().isPlaying);
		EngineHost.Run(1.5f);
		Assert.Equal(1f, Alpha);
		Assert.True(p.transform.position.x > 1.5f);
		EngineHost.Run(0.3f);
		Assert.Equal(new Vector3(-3, 0, 0), p.transform.position);
		Assert.False(p.isDeath);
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
		Action level = () =>
		{
			p = Scene.Level();
			Scene.Add<GamecenterController>("GamecenterController");
			Laser l = Beam(out LineRenderer lr);
			l.respawnNOrestart = false;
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
		Assert.True(p.isDeath && An.GetBool("Death"));
		EngineHost.Run(2.2f);
		Assert.Equal(1f, Alpha);
		EngineHost.Run(0.2f);
		Assert.Equal(new Vector3(5, 2, 0), p.transform.position);
		Assert.Equal(0, PlayerPrefs.GetInt("changePositionAfterLoad"));
		Application.LoadLevel("Level15");
		EngineHost.Step(2);
		Assert.Equal(new Vector3(0, 0, 0), p.transform.position);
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
		EngineHost.Run(0.3f);
		Assert.Equal(342f, t.laserTurret.eulerAngles.z, 1);
		Assert.True(a.GetBool("isLaserTurning"));
		EngineHost.Run(0.5f);
		Assert.Equal(330f, t.laserTurret.eulerAngles.z, 1);
		Assert.False(a.GetBool("isLaserTurning"));
		EngineHost.Run(2.3f);
		Assert.Equal(30f, t.laserTurret.eulerAngles.z, 1);
		Assert.Equal(new Vector3(0, 10, 0), lr.positions[0]);
		Assert.Equal(new Vector3(5, 10, 0), lr.positions[1]);
		UnityEngine.Object.Destroy(box);
		EngineHost.Step(2);
		Assert.Equal(new Vector3(1, 0, 0), lr.positions[1]);
	}
}
