// Stand-in for Unity's static services: Time (a fixed 1/60 s frame), Debug (to stderr), PlayerPrefs
// (a JSON file under Application.persistentDataPath), Application (Android), Screen, Input (the keys
// the host pressed this frame), the script attributes and IMGUI kept as text lines.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		public static int frameCount { get; internal set; }
		public static float time { get { return frameCount / 60f; } }
		public static float deltaTime { get { return 1f / 60f; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine("log: " + message); }
		public static void LogWarning(object message) { Console.Error.WriteLine("warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("exception: " + e); }
	}

	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store;
		static string loadedFrom;
		static bool dirty;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Store Data
		{
			get
			{
				if (store == null || loadedFrom != FilePath)
				{
					loadedFrom = FilePath;
					store = File.Exists(loadedFrom) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(loadedFrom)) : new Store();
				}
				return store;
			}
		}

		internal static void Reload() { store = null; }

		public static bool HasKey(string key) { return Data.ints.ContainsKey(key) || Data.floats.ContainsKey(key) || Data.strings.ContainsKey(key); }
		public static void DeleteKey(string key) { Data.ints.Remove(key); Data.floats.Remove(key); Data.strings.Remove(key); dirty = true; }

		public static int GetInt(string key, int defaultValue = 0) { int v; return Data.ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { float v; return Data.floats.TryGetValue(key, out v) ? v : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { string v; return Data.strings.TryGetValue(key, out v) ? v : defaultValue; }

		public static void SetInt(string key, int value) { DeleteKey(key); Data.ints[key] = value; }
		public static void SetFloat(string key, float value) { DeleteKey(key); Data.floats[key] = value; }
		public static void SetString(string key, string value) { DeleteKey(key); Data.strings[key] = value; }

		public static void Save()
		{
			if (!dirty || store == null) return;
			dirty = false;
			Directory.CreateDirectory(Path.GetDirectoryName(loadedFrom));
			File.WriteAllText(loadedFrom, JsonSerializer.Serialize(store));
		}
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public static class Application
	{
		/// <summary>
		/// Platform, editor flag, language and reachability are fixed values here, unlike Unity,
		/// which reports the running device and its current network.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }

		/// <summary>GAME_DATA_DIR, else a folder in the user's home.</summary>
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				return string.IsNullOrEmpty(dir) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".bigtwo") : dir;
			}
		}

		/// <summary>
		/// Only logs the URL, unlike Unity, which hands it to the system to open.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
	}

	public static class Screen
	{
		/// <summary>
		/// Plain writable fields starting at 1280 by 720, unlike Unity's read-only properties that
		/// report the current window or screen size.
		/// </summary>
		public static int width = 1280;
		public static int height = 720;
		public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
	}

	public enum SystemLanguage { English }

	public enum ScreenOrientation { Portrait, LandscapeLeft, AutoRotation }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public enum KeyCode { Space }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
		/// <summary>
		/// Parses the enum name ignoring case and answers false for a name it does not know, unlike
		/// Unity, which takes its own key names and throws an ArgumentException for an unknown one.
		/// </summary>
		public static bool GetKeyDown(string name) { KeyCode key; return Enum.TryParse(name, true, out key) && GetKeyDown(key); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) { m_Type0 = requiredComponent; m_Type1 = requiredComponent2; }
	}
}

namespace UnityEngine
{
	public static class Resources
	{
		/// <summary>Every object of the type, inactive ones too (prefab assets left out).</summary>
		public static Object[] FindObjectsOfTypeAll(Type type) { return Runtime.FindAll(type, true).ToArray(); }
		/// <summary>The project ships no prefabs or assets to load: nothing is found.</summary>
		public static Object Load(string path) { Debug.Log("Resources.Load " + path + ": not found"); return null; }
	}
}
