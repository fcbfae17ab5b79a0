// The host's part, which Unity's player would play: build a scene, step frames, press keys and buttons,
// click, set the platform, register scene builders, reset, and read the log, achievements and Android calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal static readonly List<string> log = new List<string>(), achievements = new List<string>(), androidCalls = new List<string>();
		public static IReadOnlyList<string> Log { get { return log; } }
		public static IReadOnlyList<string> Achievements { get { return achievements; } }
		public static IReadOnlyList<string> AndroidCalls { get { return androidCalls; } }
		// Real seconds per frame.
		public static float FrameTime = 0.02f;
		public static bool Echo = true;

		internal static void Write(string line)
		{
			log.Add(line);
			if (Echo) Console.WriteLine(line);
		}

		// Clears the scene, time, input, logs, scene builders and the platform; PlayerPrefs too unless kept.
		public static void Reset(bool keepPrefs = false)
		{
			Engine.Clear();
			Physics2D.Clear();
			Input.Clear();
			log.Clear(); achievements.Clear(); androidCalls.Clear();
			Application.scenes.Clear();
			Application.pending = null;
			Application.loadedLevelName = "";
			Application.platform = RuntimePlatform.LinuxPlayer;
			Time.t = Time.dt = Time.realtime = 0; Time.frame = 0; Time.timeScale = 1f;
			AudioListener.volume = 1f;
			Random.rng = new System.Random(0);
			if (!keepPrefs) PlayerPrefs.store.Clear();
		}

		// Everything made inside wakes (Awake, OnEnable) when the block ends, after its fields are set, as a scene load does.
		public static void Build(Action build)
		{
			Engine.BeginBuild();
			try { build(); }
			finally { Engine.EndBuild(); }
		}
		// An object that stands for a prefab asset: never wakes, updates or is found; Instantiate copies it.
		public static GameObject Prefab(string name, Action<GameObject> setup)
		{
			GameObject go = null;
			Engine.BeginBuild();
			try { go = new GameObject(name); setup(go); }
			finally
			{
				Engine.Walk(go, g => true, g => { Engine.objects.Remove(g); Engine.Forget(g); });
				Engine.EndBuild();
			}
			return go;
		}
		// Registers the builder that Application.LoadLevel runs for a scene; the build index is the order of registration.
		public static void AddScene(string name, Action build) { Application.scenes.Add(new KeyValuePair<string, Action>(name, build)); }
		public static void SetLevelName(string name) { Application.loadedLevelName = name; }
		public static void SetPlatform(RuntimePlatform platform) { Application.platform = platform; }

		public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Engine.Step(FrameTime); }
		public static void Run(float seconds) { Step((int)Math.Round(seconds / FrameTime)); }
		// Steps frames until the condition holds, for at most maxSeconds of real time.
		public static bool RunUntil(Func<bool> condition, float maxSeconds)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(maxSeconds);
			while (!condition()) { if (DateTime.UtcNow > end) return false; Step(); System.Threading.Thread.Sleep(1); }
			return true;
		}

		public static void Press(KeyCode key) { Input.held.Add(key); Input.nextDown.Add(key); }
		public static void Release(KeyCode key) { Input.held.Remove(key); Input.nextUp.Add(key); }
		public static void PressButton(string name) { Input.nextButtonsDown.Add(name); }
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }
		public static void ClickLabel(string label) { GUI.nextClicked.Add(label); }
		public static void ClickScreen(Vector3 point) { Input.mousePosition = point; Input.nextMouseDown = true; }
		// The screen point (1280×720 pixels) where the main camera shows a world point.
		public static Vector3 ScreenPoint(Vector2 world)
		{
			Camera cam = Camera.main;
			float unit = 2f * cam.orthographicSize / Camera.screenHeight;
			Vector3 p = cam.transform.position;
			return new Vector3((world.x - p.x) / unit + Camera.screenWidth / 2, (world.y - p.y) / unit + Camera.screenHeight / 2, 0);
		}
	}
}
