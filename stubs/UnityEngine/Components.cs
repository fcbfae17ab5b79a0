// Stand-in for the engine components that would draw, animate or play: each keeps what the scripts set
// (Animator parameters and state, clips played, colours, sizes) for the scripts and tests to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public struct AnimatorStateInfo
	{
		internal string state;
		public bool IsName(string name) { return state == name; }
	}

	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		// The current state's name; the host sets it, as the controller's transitions would.
		public string stateName { get; set; } = "";
		public float speed { get; set; } = 1f;
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) { return new AnimatorStateInfo { state = stateName }; }
		T Get<T>(string name) { object v; return parameters.TryGetValue(name, out v) && v is T t ? t : default(T); }
		public bool GetBool(string name) { return Get<bool>(name); }
		public float GetFloat(string name) { return Get<float>(name); }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		// A trigger stays set (GetBool reads true) until it is reset.
		public void SetTrigger(string name) { parameters[name] = true; }
		public void ResetTrigger(string name) { parameters[name] = false; }
	}

	public class Animation : Behaviour
	{
		public string played { get; private set; }
		/// <summary>
		/// This stub always returns true, even for a name with no clip, while Unity returns false
		/// when the animation cannot be played.
		/// </summary>
		public bool Play(string animation) { played = animation; return true; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public readonly List<AudioClip> played = new List<AudioClip>();
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; played.Add(clip); }
		public void PlayOneShot(AudioClip clip) { played.Add(clip); }
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip); }
		public void Stop() { isPlaying = false; }
	}

	public class Camera : Behaviour
	{
		internal const float screenWidth = 1280, screenHeight = 720;
		public float orthographicSize { get; set; } = 5f;
		public static Camera main
		{
			get
			{
				return Engine.objects.Where(g => g.activeInHierarchy && g.CompareTag("MainCamera"))
					.Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
			}
		}
		// The screen is 1280×720 pixels and shows 2 × orthographicSize units of height around the camera.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 p = transform.position;
			float unit = 2f * orthographicSize / screenHeight;
			return new Vector3(p.x + (position.x - screenWidth / 2) * unit, p.y + (position.y - screenHeight / 2) * unit, p.z + position.z);
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
	}

	public class Renderer : Component
	{
		[System.NonSerialized] Material ownMaterial;
		public bool enabled { get; set; } = true;
		public Material material { get { return ownMaterial ?? (ownMaterial = new Material()); } }
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
	}

	public class LineRenderer : Renderer
	{
		public readonly Vector3[] positions = new Vector3[8];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public float emissionRate { get; set; }
		public float startSpeed { get; set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleEmitter : Component
	{
		public bool emit { get; set; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class GUIElement : Behaviour { }
	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
	}
}
