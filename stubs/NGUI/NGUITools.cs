// Stand-in for NGUI's NGUITools (SetActive, AddChild, Destroy, ...) and its Localization, which reads
// src/Resources/Localization/<language>.txt (`key = value` lines); a missing key returns the key.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class NGUITools
{
	public static void SetActive(GameObject go, bool state)
	{
		if (go != null) go.SetActive(state);
	}

	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab);
		if (parent != null)
		{
			Transform t = go.transform;
			t.parent = parent.transform;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
			go.layer = parent.layer;
		}
		return go;
	}

	public static T FindInParents<T>(GameObject go) where T : Component
	{
		for (Transform t = go.transform; t != null; t = t.parent)
		{
			T comp = t.GetComponent<T>();
			if (comp != null) return comp;
		}
		return null;
	}

	public static void SetLayer(GameObject go, int layer)
	{
		go.layer = layer;
		foreach (Transform child in go.transform) SetLayer(child.gameObject, layer);
	}

	public static void Destroy(UnityEngine.Object obj)
	{
		GameObject go = obj as GameObject;
		if (go != null) go.transform.parent = null;
		UnityEngine.Object.Destroy(obj);
	}

	/// <summary>Both ends inclusive.</summary>
	public static int RandomRange(int min, int max)
	{
		return min == max ? min : UnityEngine.Random.Range(min, max + 1);
	}

	public static Camera FindCameraForLayer(int layer)
	{
		// The layer is ignored and the first camera found is returned, where NGUI picks one whose
		// culling mask includes that layer.
		return (Camera)UnityEngine.Object.FindObjectOfType(typeof(Camera));
	}

	public static string GetHierarchy(GameObject obj)
	{
		string path = obj.name;
		for (Transform t = obj.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return "\"" + path + "\"";
	}
}

public class Localization : MonoBehaviour
{
	static Localization mInstance;
	public TextAsset[] languages;
	string mLanguage;
	Dictionary<string, string> mDictionary = new Dictionary<string, string>();

	static string Folder { get { return Path.Combine(AppContext.BaseDirectory, "Resources", "Localization"); } }

	public static Localization instance
	{
		get
		{
			if (mInstance == null)
			{
				mInstance = (Localization)FindObjectOfType(typeof(Localization));
				if (mInstance == null) mInstance = new GameObject("Localization").AddComponent<Localization>();
			}
			return mInstance;
		}
	}

	void Awake()
	{
		List<TextAsset> found = new List<TextAsset>();
		if (Directory.Exists(Folder))
			foreach (string file in Directory.GetFiles(Folder, "*.txt"))
				found.Add(new TextAsset(Path.GetFileNameWithoutExtension(file), File.ReadAllText(file)));
		// Replaces any languages assigned on the component with the .txt files found on disk,
		// where NGUI uses the assigned text assets.
		languages = found.ToArray();
		currentLanguage = PlayerPrefs.GetString("Language", "English");
	}

	public string currentLanguage
	{
		get { return mLanguage; }
		set
		{
			if (mLanguage == value) return;
			TextAsset asset = Array.Find(languages, l => l.name == value);
			if (asset == null) return;
			mLanguage = value;
			PlayerPrefs.SetString("Language", value);
			mDictionary = new Dictionary<string, string>();
			foreach (string line in asset.text.Split('\n'))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) mDictionary[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim().Replace("\\n", "\n");
			}
			foreach (GameObject root in FindObjectsOfType(typeof(GameObject)))
				if (root.transform.parent == null) root.BroadcastMessage("OnLocalize", this, SendMessageOptions.DontRequireReceiver);
		}
	}

	public string Get(string key)
	{
		string val;
		return mDictionary.TryGetValue(key, out val) ? val : key;
	}

	public static string Localize(string key) { return instance.Get(key); }
}
