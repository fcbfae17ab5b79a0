// Stand-in for Unity's global services: Time, Application (platform and LoadLevel), Debug, PlayerPrefs,
// Input (set by the host), Event and GUI (IMGUI), Gizmos (draw nothing), AudioListener and Social.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal static float t, dt, realtime;
		internal static int frame;
		public static float deltaTime { get { return dt; } }
		public static float time { get { return t; } }
		public static int frameCount { get { return frame; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		public static float timeScale { get; set; } = 1f;
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13, tvOS = 31 }

	public static class Application
	{
		internal static readonly List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
		internal static string pending;
		public static RuntimePlatform platform { get; internal set; } = RuntimePlatform.LinuxPlayer;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get { return scenes.FindIndex(s => s.Key == loadedLevelName); } }
		/// <summary>
		/// An index outside the scene list still sets a name made of "#" and the index. FinishLoad
		/// then clears the root objects and builds nothing. Unity instead logs an error and loads
		/// nothing.
		/// </summary>
		public static void LoadLevel(int index) { LoadLevel(index >= 0 && index < scenes.Count ? scenes[index].Key : "#" + index); }
		public static void LoadLevel(string name) { loadedLevelName = pending = name; }

		// At the end of the frame: every root object not kept by DontDestroyOnLoad goes, then the scene's builder runs.
		internal static void FinishLoad()
		{
			if (pending == null) return;
			string name = pending;
			pending = null;
			foreach (GameObject go in Engine.objects.ToArray())
				if (go.transform.parent == null && !go.kept) Engine.Destroy(go);
			Action build = scenes.FirstOrDefault(s => s.Key == name).Value;
			if (build != null) EngineHost.Build(build);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineHost.Write(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { EngineHost.Write("Error: " + message); }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in this in-memory dictionary. Unity writes them to the device's
		/// storage, so they outlast the program.
		/// </summary>
		internal static readonly Dictionary<string, object> store = new Dictionary<string, object>();
		public static void DeleteKey(string key) { store.Remove(key); }
		public static bool HasKey(string key) { return store.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return store.TryGetValue(key, out v) && v is int i ? i : defaultValue; }
		public static string GetString(string key) { object v; return store.TryGetValue(key, out v) && v is string s ? s : ""; }
		public static void SetInt(string key, int value) { store[key] = value; }
		public static void SetString(string key, string value) { store[key] = value; }
	}

	public sealed class Gyroscope { public bool enabled { get; set; } }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), nextDown = new HashSet<KeyCode>(), nextUp = new HashSet<KeyCode>();
		internal static HashSet<string> buttonsDown = new HashSet<string>(), nextButtonsDown = new HashSet<string>();
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static bool mouseDown, nextMouseDown;
		static readonly Gyroscope gyroscope = new Gyroscope();

		internal static void Clear()
		{
			held.Clear(); axes.Clear();
			down = new HashSet<KeyCode>(); up = new HashSet<KeyCode>(); nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
			buttonsDown = new HashSet<string>(); nextButtonsDown = new HashSet<string>();
			mouseDown = nextMouseDown = false;
			GUI.clicked = new HashSet<string>(); GUI.nextClicked = new HashSet<string>();
			mousePosition = acceleration = new Vector3(0, 0, 0);
		}
		// What the host pressed or released since the last frame is "down"/"up" for exactly one frame.
		internal static void BeginFrame()
		{
			down = nextDown; up = nextUp; nextDown = new HashSet<KeyCode>(); nextUp = new HashSet<KeyCode>();
			buttonsDown = nextButtonsDown; nextButtonsDown = new HashSet<string>();
			mouseDown = nextMouseDown; nextMouseDown = false;
			GUI.clicked = GUI.nextClicked; GUI.nextClicked = new HashSet<string>();
		}
		static KeyCode Parse(string name) { return (KeyCode)Enum.Parse(typeof(KeyCode), name, true); }

		public static Vector3 acceleration { get; internal set; }
		public static Vector3 mousePosition { get; internal set; }
		public static Gyroscope gyro { get { return gyroscope; } }
		public static bool anyKeyDown { get { return down.Count > 0 || mouseDown; } }
		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyDown(string name) { return down.Contains(Parse(name)); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		/// <summary>
		/// This stub returns exactly what GetAxis returns. In Unity, GetAxis smooths keyboard input
		/// and GetAxisRaw does not.
		/// </summary>
		public static float GetAxisRaw(string axisName) { return GetAxis(axisName); }
		public static bool GetButtonDown(string buttonName) { return buttonsDown.Contains(buttonName); }
		// The host only presses virtual buttons (EngineHost.PressButton), so none is ever released.
		public static bool GetButtonUp(string buttonName) { return false; }
		/// <summary>
		/// Only button 0 can ever be true here. Unity also reports button 1 (right) and button 2
		/// (middle).
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
	}

	public sealed class Event
	{
		public static Event current { get; internal set; }
		public bool isKey { get; internal set; }
		public KeyCode keyCode { get; internal set; }
	}

	public sealed class GUIStyleState
	{
		public Texture2D background { get; set; }
		public Color textColor { get; set; }
	}
	public sealed class GUIStyle
	{
		readonly GUIStyleState state = new GUIStyleState();
		public int fontSize { get; set; }
		public GUIStyleState normal { get { return state; } }
	}
	public static class GUI
	{
		internal static HashSet<string> clicked = new HashSet<string>(), nextClicked = new HashSet<string>();
		// True in the frame the host clicked that label, on the frame's last (non-key) OnGUI pass.
		public static bool Button(Rect position, string text) { return Event.current != null && !Event.current.isKey && clicked.Contains(text); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return text; }
	}

	public static class AudioListener { public static float volume { get; set; } = 1f; }

	public static class Social
	{
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback)
		{
			EngineHost.achievements.Add(achievementID);
			if (callback != null) callback(true);
		}
	}
}
