using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty engine and the scripts' static fields as they were at load.
/// </summary>
public abstract class EngineTest
{
	static List<KeyValuePair<FieldInfo, object>> statics;

	protected EngineTest()
	{
		if (statics == null)
		{
			statics = new List<KeyValuePair<FieldInfo, object>>();
			foreach (Type t in typeof(PlayerControllerTouchLayer).Assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle);
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && !f.IsInitOnly) statics.Add(new KeyValuePair<FieldInfo, object>(f, f.GetValue(null)));
			}
		}
		foreach (KeyValuePair<FieldInfo, object> s in statics) s.Key.SetValue(null, s.Value);
		// The virtual buttons' presses are kept by frame number, which starts again at 0.
		((System.Collections.IDictionary)typeof(UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager)
			.GetField("pressedAt", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
		EngineHost.Echo = false;
		EngineHost.FrameTime = 0.02f;
		EngineHost.Reset();
	}

	/// <summary>No script threw or logged an error (the stand-in logs both as "Error: " lines).</summary>
	protected static void NoErrors() { Xunit.Assert.DoesNotContain(EngineHost.Log, l => l.StartsWith("Error: ")); }
}

/// <summary>
/// The objects a level's scene holds: _GM, the main camera, toby, ground and plain trigger zones.
/// Call them inside EngineHost.Build so that everything wakes together, as a scene load does.
/// </summary>
public static class Scene
{
	public const int GroundLayer = 8;

	public static GameObject Make(string name, float x = 0, float y = 0, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	public static T Add<T>(string name, float x = 0, float y = 0, Transform parent = null) where T : Component
	{
		return Make(name, x, y, parent).AddComponent<T>();
	}

	/// <summary>A trigger zone of the given size on the object.</summary>
	public static GameObject Zone(GameObject go, float w = 1, float h = 1)
	{
		BoxCollider2D box = go.GetComponent<BoxCollider2D>() ?? go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(w, h);
		box.isTrigger = true;
		return go;
	}

	public static GameObject GM()
	{
		GameObject gm = Make("_GM");
		gm.AddComponent<ControllType>();
		gm.AddComponent<Fading>().cover = Add<SpriteRenderer>("fadeCover");
		return gm;
	}

	public static Camera MainCamera(float x = 0, float y = 0)
	{
		GameObject cam = Make("Main Camera", x, y);
		cam.tag = "MainCamera";
		cam.AddComponent<CameraEarthquake>();
		cam.AddComponent<cameraSizer>();
		return cam.AddComponent<Camera>();
	}

	public static GameObject Ground(float x, float y, float width = 40)
	{
		GameObject g = Make("ground", x, y);
		g.layer = GroundLayer;
		g.tag = "Ground";
		g.AddComponent<BoxCollider2D>().size = new Vector2(width, 1);
		return g;
	}

	/// <summary>toby standing at (x, y), with his skeleton, ground check and camera target children.</summary>
	public static PlayerControllerTouchLayer Toby(GameObject gm, float x = 0, float y = 0)
	{
		GameObject toby = Make("toby", x, y);
		toby.tag = "Player";
		toby.AddComponent<AudioSource>();
		PlayerControllerTouchLayer p = toby.AddComponent<PlayerControllerTouchLayer>();
		GameObject skeleton = Make("skeleton", 0, 0, toby.transform);
		skeleton.AddComponent<Animator>();
		skeleton.AddComponent<AudioSource>();
		p._GM = gm;
		p.skeleton = skeleton;
		p.groundCheck = Make("groundCheck", 0, -0.5f, toby.transform).transform;
		p.whatIsGround = 1 << GroundLayer;
		p.jumpAudio = new AudioClip();
		p.EmptyUseClips = new AudioClip[0];
		Make("cameraTobyFollowObject", 0, 1, toby.transform);
		return p;
	}

	/// <summary>_GM, the main camera, ground under y = 0 and toby standing on it at x.</summary>
	public static PlayerControllerTouchLayer Level(float x = 0)
	{
		GameObject gm = GM();
		MainCamera();
		Ground(0, -1);
		return Toby(gm, x, 0);
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	/// <summary>A held key for the given frames, then released.</summary>
	public static void Hold(KeyCode key, int frames)
	{
		EngineHost.Press(key);
		EngineHost.Step(frames);
		EngineHost.Release(key);
		EngineHost.Step();
	}

	/// <summary>A key pressed and released, and the frames after it.</summary>
	public static void Tap(KeyCode key, int framesAfter = 1)
	{
		EngineHost.Press(key);
		EngineHost.Step();
		EngineHost.Release(key);
		EngineHost.Step(framesAfter);
	}
}
