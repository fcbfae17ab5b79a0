// The host's part for one small level: builds its objects from the project's own components, then plays
// the player's input, given as lines "<KeyCode> <frames>" or "wait <frames>" (stdin, or the file named).
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
	const int GroundLayer = 8;

	static GameObject Make(string name, float x, float y, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	// A 1×1 trigger zone at (x, 0).
	static GameObject Zone(string name, float x)
	{
		GameObject go = Make(name, x, 0);
		go.AddComponent<BoxCollider2D>().isTrigger = true;
		return go;
	}

	static int Main(string[] args)
	{
		EngineHost.Echo = true;
		EngineHost.SetLevelName("Level01");
		GameObject toby = null;
		Transform door = null;
		Text savedCount = null;
		EngineHost.Build(() =>
		{
			GameObject gm = Make("_GM", 0, 0);
			gm.AddComponent<ControllType>();
			gm.AddComponent<Fading>().cover = Make("fadeCover", 0, 0).AddComponent<SpriteRenderer>();
			Make("GamecenterController", 0, 0).AddComponent<GamecenterController>();
			GameObject cam = Make("Main Camera", 0, 0);
			cam.tag = "MainCamera";
			cam.AddComponent<Camera>();
			cam.AddComponent<CameraEarthquake>();
			cam.AddComponent<cameraSizer>();

			GameObject ground = Make("ground", 0, -1);
			ground.layer = GroundLayer;
			ground.tag = "Ground";
			ground.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

			toby = Make("toby", 0, 0);
			toby.tag = "Player";
			toby.AddComponent<AudioSource>();
			PlayerControllerTouchLayer p = toby.AddComponent<PlayerControllerTouchLayer>();
			p._GM = gm;
			p.skeleton = Make("skeleton", 0, 0, toby.transform);
			p.skeleton.AddComponent<Animator>();
			p.skeleton.AddComponent<AudioSource>();
			p.groundCheck = Make("groundCheck", 0, -0.5f, toby.transform).transform;
			// Mask with only the ground's layer bit set: 1 << 8 = 256, so it must change along
			// with GroundLayer.
			p.whatIsGround = 1 << GroundLayer;
			p.jumpAudio = new AudioClip();
			p.EmptyUseClips = new AudioClip[0];
			Make("cameraTobyFollowObject", 0, 1, toby.transform);

			// The door: Door2Controller eases its child "door" from posA (shut) to posB (open, 2.5 up).
			GameObject doorObj = Make("door2", 3.5f, 0);
			doorObj.AddComponent<AudioSource>();
			Door2Controller d = doorObj.AddComponent<Door2Controller>();
			door = d.door = Make("door", 0, 0, doorObj.transform).transform;
			d.posA = Make("posA", 0, 0, doorObj.transform).transform;
			d.posB = Make("posB", 0, 2.5f, doorObj.transform).transform;
			d.moveSpeed = 2;
			d.particles = new ParticleSystem[0];

			GameObject lever = Zone("paka", 2);
			lever.AddComponent<AudioSource>();
			L00_paka paka = lever.AddComponent<L00_paka>();
			paka.paka_paka = Make("paka_paka", 0, 0.5f, lever.transform);
			paka._GM = gm;
			paka.isPakaActive = true;
			paka.objectToControl = new[] { doorObj };
			paka.messageToSend = new[] { "OpenDoor" };

			GameObject saved = Make("SavedCreatures", 0, 0);
			GUI_SavedCreatures gui = saved.AddComponent<GUI_SavedCreatures>();
			gui.savedCreaturesText = savedCount = Make("count", 0, 0, saved.transform).AddComponent<Text>();
			savedCount.text = "0";
			gui.panel = Make("panel", 0, 0, saved.transform);
			gui.panel.SetActive(false);

			GameObject creature = Zone("creature", 5);
			creature.AddComponent<AudioSource>();
			creature.AddComponent<Animator>();
			SaveCreature sc = creature.AddComponent<SaveCreature>();
			sc.toby = toby;
			sc.destroyDelay = 1;
			sc.part_rescue = creature.AddComponent<ParticleSystem>();

			GameObject hazard = Zone("hazard", -4);
			hazard.AddComponent<AudioSource>();
			Destroyer02 hz = hazard.AddComponent<Destroyer02>();
			hz.toby = toby;
			hz.spawner = Make("spawner", 0, 0);
			hz.messagesToSend = new string[0];
			hz.objectsToSendMessage = new GameObject[0];
			hz.values = new float[0];

			Zone("exit", 6.5f).AddComponent<NextLevelCollider>().LevelToLoad = "Level02";
		});

		// toby and door are set inside the Build callback, so they are read only after it returns.
		Vector3 tobyAt = toby.transform.position, doorAt = door.position;
		Action<int> step = n =>
		{
			for (int i = 0; i < n; i++)
			{
				EngineHost.Step();
				// Once toby is destroyed, the printed positions keep their last values and no dead
				// transform is read.
				if (toby) { tobyAt = toby.transform.position; doorAt = door.position; }
			}
		};
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		// n counts every line, blank and # ones too, so an error names the line's place in the
		// input.
		for (int n = 1; (line = input.ReadLine()) != null; n++)
		{
			string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0 || w[0].StartsWith("#")) continue;
			KeyCode key = KeyCode.None;
			int frames;
			// A line needs exactly two words and a non-negative frame count; IsDefined rejects
			// numbers that name no KeyCode.
			if (w.Length != 2 || !int.TryParse(w[1], out frames) || frames < 0
				|| (w[0] != "wait" && (!Enum.TryParse(w[0], out key) || !Enum.IsDefined(key))))
			{
				Console.Error.WriteLine("line " + n + ": expected \"<KeyCode> <frames>\" or \"wait <frames>\": " + line);
				return 2;
			}
			// wait leaves key as None, and a line naming None itself also just waits.
			if (key == KeyCode.None) { step(frames); continue; }
			// The key stays held for the given frames; with 0, it is released with no step in
			// between.
			EngineHost.Press(key);
			step(frames);
			EngineHost.Release(key);
		}
		// One more frame runs after the last release before the state is read.
		step(1);

		// InvariantCulture keeps the decimal point a dot in any locale, so 3.5 prints as 3.50.
		Console.WriteLine(string.Format(System.Globalization.CultureInfo.InvariantCulture, "toby ({0:0.00}, {1:0.00})  door ({2:0.00}, {3:0.00})  saved creatures {4}  deaths {5}  level {6}",
			tobyAt.x, tobyAt.y, doorAt.x, doorAt.y, savedCount.text, PlayerPrefs.GetInt("deaths"), Application.loadedLevelName));
		return 0;
	}
}
