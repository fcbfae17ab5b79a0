// Stand-in for the Unity engine's player loop: the objects of the loaded scene, the Awake/OnEnable/
// Start/FixedUpdate/Update/LateUpdate/OnGUI messages, Invoke and coroutines on scaled time, pending
// destroys, Instantiate copies and level loads. It draws nothing; the host drives it (EngineHost).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal sealed class Timer
		{
			public MonoBehaviour owner;
			public string method;
			public float due, repeat;
			public IEnumerator routine;
			public WWW www;
			public int frame;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		static readonly List<GameObject> deferred = new List<GameObject>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static int buildDepth;
		internal const float fixedStep = 0.02f;
		static double fixedAccumulator;

		internal static void Clear()
		{
			objects.Clear(); invokes.Clear(); destroyQueue.Clear(); deferred.Clear();
			buildDepth = 0; fixedAccumulator = 0;
		}

		internal static void Forget(GameObject go) { deferred.Remove(go); }
		internal static void BeginBuild() { buildDepth++; }
		internal static void EndBuild()
		{
			if (--buildDepth > 0) return;
			GameObject[] woken = deferred.ToArray();
			deferred.Clear();
			foreach (GameObject go in woken) Refresh(go);
		}

		// Sends Awake and OnEnable/OnDisable as the object's activity and the components' enabled flags say.
		internal static void Refresh(GameObject go)
		{
			if (buildDepth > 0) { if (!deferred.Contains(go)) deferred.Add(go); return; }
			if (go.destroyed) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (go.activeInHierarchy && !mb.awoken) { mb.awoken = true; Call(mb, "Awake", null, false); }
				bool on = go.activeInHierarchy && mb.enabled && !mb.destroyed;
				if (on && !mb.onEnabled) { mb.onEnabled = true; Call(mb, "OnEnable", null, false); }
				else if (!on && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
			}
			foreach (Transform child in go.transform.children.ToArray()) Refresh(child.gameObject);
		}

		internal static void Walk(GameObject go, Func<GameObject, bool> filter, Action<GameObject> action)
		{
			if (go.destroyed || !filter(go)) return;
			action(go);
			foreach (Transform child in go.transform.children.ToArray()) Walk(child.gameObject, filter, action);
		}

		static MethodInfo[] Methods(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1));
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		// Calls a message by name: with a value, the one-parameter form is preferred; without, the parameterless one.
		internal static bool Call(MonoBehaviour mb, string name, object value, bool hasValue)
		{
			MethodInfo[] found = Methods(mb.GetType(), name);
			if (found.Length == 0) return false;
			MethodInfo m = found.FirstOrDefault(x => x.GetParameters().Length == (hasValue ? 1 : 0)) ?? found[0];
			object[] args = null;
			if (m.GetParameters().Length == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				if (value != null && !p.IsInstanceOfType(value) && value is IConvertible) value = Convert.ChangeType(value, p);
				args = new[] { value ?? (p.IsValueType ? Activator.CreateInstance(p) : null) };
			}
			try { m.Invoke(mb, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException.GetType().Name + ": " + e.InnerException.Message + "\n" + e.InnerException.StackTrace); }
			return true;
		}

		static IEnumerable<MonoBehaviour> Running()
		{
			foreach (GameObject go in objects.ToArray())
				if (!go.destroyed && go.activeInHierarchy)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && mb.awoken && go.activeInHierarchy) yield return mb;
		}
		static void Broadcast(string name)
		{
			foreach (MonoBehaviour mb in Running()) if (mb.started) Call(mb, name, null, false);
		}

		internal static void Resume(Timer c)
		{
			c.www = null;
			c.frame = Time.frameCount;
			try
			{
				if (!c.routine.MoveNext()) { invokes.Remove(c); return; }
			}
			catch (Exception e) { invokes.Remove(c); Debug.LogError(e.GetType().Name + ": " + e.Message); return; }
			object y = c.routine.Current;
			// In this stub, anything yielded other than WaitForSeconds or WWW waits one frame,
			// while Unity waits for a yielded Coroutine to finish.
			c.due = Time.time + (y is WaitForSeconds w ? w.seconds : 0f);
			c.www = y as WWW;
		}

		// Due times are compared with a little slack, so that summed frame times reach them on the frame expected.
		static void RunTimers()
		{
			foreach (Timer t in invokes.OrderBy(i => i.due).ToArray())
			{
				if (!invokes.Contains(t) || t.due > Time.time + 1e-4f) continue;
				if (t.owner.destroyed) { invokes.Remove(t); continue; }
				if (t.routine != null)
				{
					if (!t.owner.gameObject.activeInHierarchy) invokes.Remove(t);
					else if (t.frame < Time.frameCount && (t.www == null || t.www.isDone)) Resume(t);
					continue;
				}
				if (t.repeat < 0) invokes.Remove(t);
				else t.due += Math.Max(t.repeat, 0.0001f);
				Call(t.owner, t.method, null, false);
			}
		}

		internal static void Step(float realDelta)
		{
			Time.frame++;
			Time.realtime += realDelta;
			Input.BeginFrame();
			float delta = realDelta * Time.timeScale;
			foreach (MonoBehaviour mb in Running())
				if (!mb.started) { mb.started = true; Call(mb, "Start", null, false); }
			fixedAccumulator += delta;
			// This stub puts no cap on fixed steps per frame, so a long frame runs them all, while
			// Unity stops at its maximum allowed timestep.
			while (fixedAccumulator >= fixedStep - 1e-5)
			{
				fixedAccumulator -= fixedStep;
				Time.dt = fixedStep;
				Broadcast("FixedUpdate");
				Physics2D.Step(fixedStep);
			}
			Time.dt = delta;
			Time.t += delta;
			Broadcast("Update");
			RunTimers();
			Broadcast("LateUpdate");
			foreach (KeyCode k in Input.down.ToArray()) { Event.current = new Event { isKey = true, keyCode = k }; Broadcast("OnGUI"); }
			Event.current = new Event();
			Broadcast("OnGUI");
			Event.current = null;
			foreach (KeyValuePair<Object, float> d in destroyQueue.ToArray())
				if (d.Value <= Time.time + 1e-4f) { destroyQueue.Remove(d); Destroy(d.Key); }
			Application.FinishLoad();
		}

		internal static void Destroy(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go)
			{
				foreach (Transform child in go.transform.children.ToArray()) Destroy(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyComponent(c);
				go.destroyed = true;
				objects.Remove(go);
				if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
			}
			else if (!(o is Transform))
			{
				DestroyComponent((Component)o);
				((Component)o).gameObject.components.Remove((Component)o);
			}
		}
		static void DestroyComponent(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.onEnabled) { mb.onEnabled = false; Call(mb, "OnDisable", null, false); }
			c.destroyed = true;
			invokes.RemoveAll(i => i.owner == (object)c);
		}

		// Instantiate: copies the hierarchy; each component is made anew and its serialized fields are copied,
		// with references into the copied hierarchy pointed at the copies.
		internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
		{
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			BeginBuild();
			GameObject root;
			try
			{
				root = CopyTree(source, null, map);
				foreach (KeyValuePair<Object, Object> pair in map.ToArray())
					if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
				root.objName = source.objName + "(Clone)";
				if (position.HasValue) { root.transform.position = position.Value; root.transform.rotation = rotation.Value; }
			}
			finally { EndBuild(); }
			return (T)map[original];
		}
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(src.objName) { tag = src.tag, layer = src.layer, active = src.active };
			map[src] = copy;
			map[src.transform] = copy.transform;
			if (parent != null) { copy.transform.parentT = parent; parent.children.Add(copy.transform); }
			foreach (Component c in src.components)
				if (!(c is Transform) && !c.destroyed)
				{
					Component n = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(n);
					map[c] = n;
				}
			Refresh(copy);
			foreach (Transform child in src.transform.children.ToArray())
				if (!child.destroyed) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					bool engine = t.Assembly == typeof(Object).Assembly;
					// This stub skips private fields of project types even when they are marked
					// SerializeField, which Unity copies; fields of engine types are copied
					// whether public or not.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly || (!engine && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					f.SetValue(dst, Remap(f.GetValue(src), map));
				}
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object;
			Object copy;
			if ((object)o != null) return map.TryGetValue(o, out copy) ? copy : o;
			if (v is Events.UnityEventBase e) return e.Copy(x => Remap(x, map));
			Array a = v as Array;
			if (a != null && a.Rank == 1)
			{
				Array b = (Array)a.Clone();
				for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(Remap(x, map));
				return n;
			}
			return v;
		}
	}
}
