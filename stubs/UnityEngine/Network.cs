// Stand-in for Unity's WWW/WWWForm (real HTTP through System.Net.Http: GET, or POST of the form) and for
// the Android runtime (AndroidJavaClass/AndroidJavaObject): Java calls are only recorded and logged;
// nothing is paid or unlocked by them.
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// WWW starts its request on construction, and a form turns it into a POST of the collected
	/// fields.
	/// </summary>
	public sealed class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly Task task;
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			task = Fetch(url, form);
		}
		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				text = await r.Content.ReadAsStringAsync();
				if (!r.IsSuccessStatusCode) error = (int)r.StatusCode + " " + r.ReasonPhrase;
			}
			catch (System.Exception e) { error = e.Message; text = ""; }
		}
		internal bool isDone { get { return task.IsCompleted; } }
		public string text { get; private set; }
		public string error { get; private set; }
	}

	public class AndroidJavaObject
	{
		internal readonly string path;
		internal AndroidJavaObject(string path) { this.path = path; }
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			// Any type but AndroidJavaObject gives default here, not the Java field's value.
			return typeof(FieldType) == typeof(AndroidJavaObject) ? (FieldType)(object)new AndroidJavaObject(path + "." + fieldName) : default(FieldType);
		}
		public void Call(string methodName, params object[] args)
		{
			string call = path + "." + methodName + "(" + string.Join(", ", args) + ")";
			EngineHost.androidCalls.Add(call);
			Debug.Log("AndroidJava call (recorded, not run): " + call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
