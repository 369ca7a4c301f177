using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds in code what the lost Unity scene held. A generic rule fills each unset serialized field
/// of the game's scripts: a GameObject, Transform or widget field gets a child named after the
/// field, a field of a scene-object type points at the one object of that type. By hand: prefabs,
/// array lengths, what a GameObject field must carry and the button bindings.
/// </summary>
public static class SceneBuilder
{
	static readonly Assembly Game = typeof(WindowsManager).Assembly;
	static readonly Assembly Stubs = typeof(GameObject).Assembly;
	static UIAtlas atlas;
	static readonly List<GameObject> roots = new List<GameObject>();

	/// <summary>Sprite names of the avatar atlas (the one non-avatar is "bigstar").</summary>
	static readonly string[] AvatarSprites = { "avatar_player", "avatar_lady", "avatar_man", "avatar_richman", "bigstar" };

	public static void Build()
	{
		roots.Clear();
		GameObject assets = Root("Assets");
		Step.MakePrefab(assets);
		atlas = Add<UIAtlas>(Obj("Atlas", assets));
		foreach (string name in AvatarSprites) atlas.spriteList.Add(new UISpriteData(name));

		GameObject ui = Root("UIRoot");
		ui.AddComponent<AspectRatioManager>();
		Add<UICamera>(Obj("Camera", ui)).gameObject.AddComponent<Camera>();
		GameObject windows = Obj("Windows", ui);

		// Avatar picker: the HUD's icon opens the carousel of avatar slots.
		GameObject hud = Obj("HUD", ui);
		GameObject selection = Window("AvatarSelection", windows);
		GameObject carousel = Obj("Carousel", selection);
		Add<UICarousel>(carousel);
		AvatarPopulator populator = Add<AvatarPopulator>(carousel);
		populator.prefab = AvatarSlotPrefab(assets);
		GameObject managers = Root("Managers");
		AvatarManager avatars = Add<AvatarManager>(Obj("AvatarManager", managers));
		avatars.avatarAtlas = atlas;
		avatars.playerIcon = Bind(Obj("PlayerIcon", hud), selection, true).AddComponent<UISprite>();
		avatars.avatarSelection = selection;

		// Mute toggle, on unless the player muted it.
		UIToggle sound = Add<UIToggle>(Obj("SoundButton", hud));
		sound.startsActive = PlayerPrefs.GetInt("AudioPlaybackEnabled", 1) != 0;
		Add<SoundButtonManager>(Obj("SoundButtonManager", managers)).soundButton = sound;
		Add<SoundManager>(Obj("SoundManager", managers));
		Add<WindowsManager>(Obj("WindowsManager", managers));
		Add<Localization>(Obj("Localization", managers));

		Add<ErrorPopup>(Window("ErrorPopup", windows));
		Add<NoInternetConnectionMessage>(Window("NoInternetConnectionMessage", windows));
		Add<NoContactsFoundPopup>(Window("NoContactsFoundPopup", windows));

		foreach (GameObject root in roots) Fill(root);
		foreach (GameObject root in roots) if (root != assets) root.SetActive(true);
		Step.Frame();
	}

	static GameObject AvatarSlotPrefab(GameObject assets)
	{
		GameObject slot = Obj("Avatar", assets);
		AvatarSlot avatarSlot = Add<AvatarSlot>(slot);
		avatarSlot.icon = Add<UISprite>(slot);
		avatarSlot.icon.atlas = atlas;
		return slot;
	}

	/// <summary>An inactive window with a Close button that deactivates it.</summary>
	static GameObject Window(string name, GameObject parent)
	{
		GameObject window = Obj(name, parent);
		window.SetActive(false);
		Bind(Obj("Close", window), window, false);
		return window;
	}

	/// <summary>A button that sets the target active or inactive, as UIButtonActivate does.</summary>
	static GameObject Bind(GameObject button, GameObject target, bool state)
	{
		button.AddComponent<UIButton>();
		UIButtonActivate activate = button.AddComponent<UIButtonActivate>();
		activate.target = target;
		activate.state = state;
		return button;
	}

	static GameObject Root(string name)
	{
		GameObject go = new GameObject(name);
		go.SetActive(false);
		roots.Add(go);
		return go;
	}

	static GameObject Obj(string name, GameObject parent)
	{
		Transform found = parent.transform.Find(name);
		if (found != null) return found.gameObject;
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	static void Fill(GameObject root)
	{
		foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true)) FillFields(mb);
	}

	static bool Serialized(FieldInfo f)
	{
		return !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false)
			&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false));
	}

	static void FillFields(MonoBehaviour mb)
	{
		bool own = mb.GetType().Assembly == Game;
		for (Type t = mb.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!Serialized(f)) continue;
				Type ft = f.FieldType;
				object value = f.GetValue(mb);
				if (ft == typeof(string)) { if (value == null) f.SetValue(mb, ""); continue; }
				if (ft.IsArray) { if (value == null) f.SetValue(mb, Array.CreateInstance(ft.GetElementType(), 0)); continue; }
				if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) { if (value == null) f.SetValue(mb, Activator.CreateInstance(ft)); continue; }
				if (!typeof(UnityEngine.Object).IsAssignableFrom(ft) || (value as UnityEngine.Object) != null) continue;
				if (ft == typeof(UIAtlas)) { f.SetValue(mb, atlas); continue; }
				if (!own) continue;
				if (ft == typeof(GameObject)) f.SetValue(mb, Obj(f.Name, mb.gameObject));
				else if (ft == typeof(Transform)) f.SetValue(mb, Obj(f.Name, mb.gameObject).transform);
				else if (typeof(Component).IsAssignableFrom(ft) && ft.Assembly == Stubs && !ft.IsAbstract && ft != typeof(Camera))
				{
					GameObject child = Obj(f.Name, mb.gameObject);
					Component c = child.GetComponent(ft) ?? child.AddComponent(ft);
					f.SetValue(mb, c);
					if (c is MonoBehaviour) FillFields((MonoBehaviour)c);
				}
				else if (typeof(Component).IsAssignableFrom(ft))
				{
					UnityEngine.Object[] found = Resources.FindObjectsOfTypeAll(ft);
					if (found.Length > 0) f.SetValue(mb, found[0]);
				}
			}
		}
	}
}
