// Stand-in for Unity's AndroidJavaClass / AndroidJavaObject, the device: each Java call is logged
// and answers a default value (an object stand-in for object results, "" for strings), or what the
// host set in Answers for "class.method" (the launch deeplink); its device id is "stand-in-device".
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object> {
			{ "com.pririto.plugins.deviceid.DeviceIdPlugin.getDeviceId", "stand-in-device" }
		};
		protected readonly string className;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			Debug.Log("java: new " + className + "(" + string.Join(", ", args) + ")");
		}

		protected T Answer<T>(string method, object[] args)
		{
			Debug.Log("java: " + className + "." + method + "(" + string.Join(", ", args) + ")");
			object answer;
			if (Answers.TryGetValue(className + "." + method, out answer)) return (T)answer;
			if (typeof(T) == typeof(string)) return (T)(object)"";
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(className + "." + method);
			return default(T);
		}

		public void Call(string method, params object[] args) { Answer<object>(method, args); }
		public T Call<T>(string method, params object[] args) { return Answer<T>(method, args); }
		public void CallStatic(string method, params object[] args) { Answer<object>(method, args); }
		public T CallStatic<T>(string method, params object[] args) { return Answer<T>(method, args); }
		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}

	public class TextAsset : Object
	{
		public readonly string text;
		internal TextAsset(string name, string text) { this.name = name; this.text = text; }
	}
}
