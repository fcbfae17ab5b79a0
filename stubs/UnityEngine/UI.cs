// Stand-in for Unity's UI and events (UnityEngine.UI, UnityEngine.Events): buttons, input fields and
// texts keep their state and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> calls = new List<Delegate>();
		// An Instantiate copy keeps the listeners, pointed at the copies of their target objects.
		internal UnityEventBase Copy(Func<object, object> remap)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate d in calls)
				copy.calls.Add(d.Target is Object ? Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method) : d);
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction call in calls.ToArray()) call(); }
	}

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in calls.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.SceneManagement
{
	// Only the namespace is imported by the scripts; nothing from it is used.
	internal static class SceneManagementNamespace { }
}

namespace UnityEngine.UI
{
	public class Selectable : MonoBehaviour
	{
		// The selected object, as the event system would remember it.
		public static GameObject selected { get; private set; }
		public void Select() { selected = gameObject; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		ButtonClickedEvent clicked = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get { return clicked; } }
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		OnChangeEvent changed = new OnChangeEvent();
		string value = "";
		public OnChangeEvent onValueChanged { get { return changed; } }
		public string text
		{
			get { return value; }
			set { string v = value ?? ""; if (v == this.value) return; this.value = v; changed.Invoke(v); }
		}
	}

	public class Text : MonoBehaviour
	{
		public string text { get; set; } = "";
	}

	public class Image : MonoBehaviour { }

	public class Toggle : Selectable { }
}
