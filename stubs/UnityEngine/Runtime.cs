// Stand-in for Unity's player loop: the scene's objects, messages by reflection (public, private and
// inherited private), Awake/OnEnable/Start/Update/LateUpdate/OnGUI, Invoke, coroutines, Destroy at
// the end of the frame and Instantiate. Step runs the frames for the host and the tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	internal sealed class Invocation
	{
		public MonoBehaviour target;
		public string method;
		public float due, rate;
		public int frame;
	}

	internal static class Runtime
	{
		internal static readonly List<GameObject> all = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

		internal static Component Attach(GameObject go, Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { req.m_Type0, req.m_Type1, req.m_Type2 })
					if (t != null && go.GetComponent(t) == null) Attach(go, t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = go;
			go.components.Add(c);
			Behaviour b = c as Behaviour;
			if (b != null && go.activeInHierarchy)
			{
				b.awoken = true;
				Message(b, "Awake");
				if (b.enabledField && !b.destroyed) Message(b, "OnEnable");
			}
			return c;
		}

		static void ActiveTree(GameObject g, List<GameObject> acc, bool root)
		{
			if (g.destroyed || (!root && !g.activeSelfField)) return;
			acc.Add(g);
			foreach (Transform c in g.transform.children.ToArray()) ActiveTree(c.gameObject, acc, false);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			List<GameObject> tree = new List<GameObject>();
			ActiveTree(go, tree, true);
			foreach (GameObject g in tree)
			{
				foreach (Component c in g.components.ToArray())
				{
					Behaviour b = c as Behaviour;
					if (b == null || b.destroyed) continue;
					if (nowActive)
					{
						if (!g.activeInHierarchy) break;
						if (!b.awoken) { b.awoken = true; Message(b, "Awake"); }
						if (b.enabledField) Message(b, "OnEnable");
					}
					else
					{
						if (b.awoken && b.enabledField) Message(b, "OnDisable");
						coroutines.RemoveAll(r => r.owner == b);
					}
				}
			}
		}

		static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			string key = type.FullName + ":" + name + ":" + hasArg;
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				MethodInfo other = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				{
					if (m.Name != name || m.IsGenericMethod) continue;
					int n = m.GetParameters().Length;
					if (n == (hasArg ? 1 : 0)) { found = m; break; }
					if (n <= 1 && other == null) other = m;
				}
				if (found == null) found = other;
			}
			methods[key] = found;
			return found;
		}

		/// <summary>Calls a method by name as Unity's messages do; an exception is logged, not thrown.</summary>
		internal static object Invoke(object target, string name, object arg, bool hasArg)
		{
			MethodInfo m = FindMethod(target.GetType(), name, hasArg);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[ps.Length];
			if (ps.Length == 1)
			{
				if (!hasArg)
				{
					Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": it requires 1 parameter");
					return null;
				}
				Type pt = ps[0].ParameterType;
				try { args[0] = arg == null || pt.IsInstanceOfType(arg) ? arg : pt.IsEnum ? Enum.ToObject(pt, arg) : Convert.ChangeType(arg, pt); }
				catch (Exception e) when (e is InvalidCastException || e is FormatException || e is ArgumentException)
				{
					Debug.LogError("Failed to call function " + name + " of class " + target.GetType().Name + ": " + e.Message);
					return null;
				}
			}
			try
			{
				object result = m.Invoke(target, args);
				if (result is IEnumerator && target is MonoBehaviour && name != "GetEnumerator")
					StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
				return result;
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		internal static void Message(Behaviour b, string name)
		{
			if (FindMethod(b.GetType(), name, false) != null) Invoke(b, name, null, false);
		}

		internal static void Send(IEnumerable<GameObject> targets, string name, object value, SendMessageOptions options)
		{
			bool received = false;
			foreach (GameObject go in targets)
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.destroyed || FindMethod(c.GetType(), name, value != null) == null) continue;
					received = true;
					Invoke(c, name, value, value != null);
				}
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		internal static List<Object> FindAll(Type type, bool includeInactive)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in all.ToArray())
			{
				if (go.destroyed || go.asset || (!includeInactive && !go.activeInHierarchy)) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.components) if (type.IsInstanceOfType(c) && !c.destroyed) found.Add(c);
			}
			return found;
		}

		internal static IEnumerable<Component> InHierarchy(GameObject go, bool includeInactive)
		{
			foreach (Transform t in go.transform.SelfAndDescendants())
			{
				bool active = true;
				for (Transform p = t; p != null && active; p = p == go.transform ? null : p.parent) active = p.gameObject.activeSelfField;
				if (!includeInactive && !active) continue;
				foreach (Component c in t.gameObject.components.ToArray()) if (!c.destroyed) yield return c;
			}
		}

		internal static Type TypeByName(string name)
		{
			Type found;
			if (types.TryGetValue(name, out found)) return found;
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] ts;
				try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException e) { ts = e.Types; }
				foreach (Type t in ts) if (t != null && (t.Name == name || t.FullName == name)) found = t;
			}
			return types[name] = found;
		}

		internal static string PathOf(GameObject go)
		{
			Transform p = go.transform.parent;
			return p == null ? go.name : PathOf(p.gameObject) + "/" + go.name;
		}

		internal static void AddInvoke(MonoBehaviour target, string method, float time, float rate)
		{
			invokes.Add(new Invocation { target = target, method = method, due = Time.time + time, rate = rate, frame = Time.frameCount });
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner };
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			while (true)
			{
				if (c.stack.Count == 0) { c.done = true; coroutines.Remove(c); return; }
				IEnumerator top = c.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); c.done = true; coroutines.Remove(c); return; }
				if (!moved) { c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.stack.Push((IEnumerator)y); continue; }
				c.waitFor = y;
				c.resumeFrame = Time.frameCount + 1;
				if (y is WaitForSeconds) c.waitUntil = Time.time + ((WaitForSeconds)y).seconds;
				return;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.waitFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame || Time.frameCount < c.resumeFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.waitUntil - 1e-4f;
			if (w is Coroutine) return ((Coroutine)w).done;
			if (w is WWW) return ((WWW)w).isDone;
			return true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!coroutines.Contains(c)) continue;
				if (c.owner == null || !c.owner.gameObject.activeInHierarchy) { coroutines.Remove(c); c.done = true; continue; }
				if (Ready(c, endOfFrame)) Advance(c);
			}
		}

		static void RunInvokes()
		{
			foreach (Invocation i in invokes.ToArray())
			{
				if (!invokes.Contains(i)) continue;
				if (i.target == null) { invokes.Remove(i); continue; }
				if (Time.frameCount <= i.frame || Time.time < i.due - 1e-4f) continue;
				if (i.rate < 0) invokes.Remove(i);
				else { i.due += i.rate; i.frame = Time.frameCount; }
				Invoke(i.target, i.method, null, false);
			}
		}

		static List<Behaviour> Running()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in all.ToArray())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is Behaviour && ((Behaviour)c).enabledField && ((Behaviour)c).awoken) list.Add((Behaviour)c);
			return list;
		}

		static void Each(List<Behaviour> list, string message)
		{
			foreach (Behaviour b in list)
				if (!b.destroyed && b.enabledField && b.gameObject.activeInHierarchy) Message(b, message);
		}

		internal static void Frame()
		{
			Time.frameCount++;
			List<Behaviour> list = Running();
			foreach (Behaviour b in list)
			{
				if (b.started || b.destroyed || !b.enabledField || !b.gameObject.activeInHierarchy) continue;
				b.started = true;
				Message(b, "Start");
			}
			// FixedUpdate runs exactly once per frame here, after Start and before Update. Unity
			// runs it on a fixed timestep instead, zero or several times in one frame.
			Each(list, "FixedUpdate");
			Each(list, "Update");
			RunInvokes();
			RunCoroutines(false);
			Each(list, "LateUpdate");
			GUI.lines.Clear();
			// OnGUI is called once per frame here, after the lines are cleared. Unity calls OnGUI
			// several times a frame, at least once for layout and once for repaint.
			Each(Running(), "OnGUI");
			GUI.clicked.Clear();
			RunCoroutines(true);
			foreach (Object o in destroyQueue.ToArray()) DestroyNow(o);
			destroyQueue.Clear();
			// Prefs are written at the end of every frame here. Unity writes them to disk on quit
			// or when PlayerPrefs.Save is called.
			PlayerPrefs.Save();
		}

		internal static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.activeInHierarchy) ActivationChanged(go, false);
				List<Transform> tree = new List<Transform>(go.transform.SelfAndDescendants());
				foreach (Transform t in tree)
					foreach (Component c in t.gameObject.components.ToArray())
						if (c is Behaviour && ((Behaviour)c).awoken) Message((Behaviour)c, "OnDestroy");
				if (go.transform.parentField != null) go.transform.parentField.children.Remove(go.transform);
				foreach (Transform t in tree)
				{
					foreach (Component c in t.gameObject.components) Forget(c);
					t.gameObject.destroyed = true;
					all.Remove(t.gameObject);
				}
				return;
			}
			Component comp = o as Component;
			if (comp == null) { o.destroyed = true; return; }
			Behaviour b = comp as Behaviour;
			if (b != null && b.awoken)
			{
				if (b.enabledField && comp.gameObject.activeInHierarchy) Message(b, "OnDisable");
				Message(b, "OnDestroy");
			}
			comp.owner.components.Remove(comp);
			Forget(comp);
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			invokes.RemoveAll(i => i.target == c);
			coroutines.RemoveAll(r => r.owner == c);
		}

		/// <summary>Clones a hierarchy: serialized fields are copied and references inside it remapped.</summary>
		internal static Object Clone(Object original)
		{
			GameObject source = original is GameObject ? (GameObject)original : ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CloneTree(source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
			if (copy.activeInHierarchy) ActivationChanged(copy, true);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.activeSelfField = source.activeSelfField;
			copy.tag = source.tag;
			copy.layer = source.layer;
			map[source] = copy;
			Transform st = source.transform, ct = copy.transform;
			map[st] = ct;
			ct.localPosition = st.localPosition;
			ct.localRotation = st.localRotation;
			ct.localScale = st.localScale;
			if (parent != null) { ct.parentField = parent; parent.children.Add(ct); }
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
				cc.owner = copy;
				copy.components.Add(cc);
				if (c is Behaviour) ((Behaviour)cc).enabledField = ((Behaviour)c).enabledField;
				map[c] = cc;
			}
			foreach (Transform child in st.children) CloneTree(child.gameObject, ct, map);
			return copy;
		}

		internal static bool IsSerialized(FieldInfo f)
		{
			if (f.IsStatic || f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false)) return false;
			if (typeof(Delegate).IsAssignableFrom(f.FieldType)) return false;
			return f.IsPublic || f.IsDefined(typeof(SerializeField), false);
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (IsSerialized(f)) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map)
		{
			if (value == null || value is string || value.GetType().IsValueType) return value;
			Object o = value as Object;
			if (!ReferenceEquals(o, null))
			{
				Object mapped;
				return map.TryGetValue(o, out mapped) ? mapped : o;
			}
			Array array = value as Array;
			if (array != null)
			{
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			Type type = value.GetType();
			if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList copy = (IList)Activator.CreateInstance(type);
				foreach (object item in (IList)value) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (type.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(type))
			{
				object copy = Activator.CreateInstance(type, true);
				CopyFields(value, copy, map);
				return copy;
			}
			// Any other reference is shared with the clone here, such as a Dictionary or an
			// instance of a class without [Serializable]. Unity does not serialize such a value,
			// so in Unity the clone keeps whatever its own field initializer gives.
			return value;
		}

		/// <summary>
		/// Objects and components are only flagged as destroyed, and no OnDisable or OnDestroy is
		/// sent. Unity sends both when a scene unloads or the player quits.
		/// </summary>
		internal static void Reset()
		{
			foreach (GameObject go in all)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			all.Clear();
			destroyQueue.Clear();
			invokes.Clear();
			coroutines.Clear();
			Time.frameCount = 0;
		}
	}

	/// <summary>Runs the frames: the host's and the tests' only handle on the player loop.</summary>
	public static class Step
	{
		public static void Frame() { Runtime.Frame(); }
		public static void Frames(int n) { for (int i = 0; i < n; i++) Runtime.Frame(); }
		public static void Seconds(float s) { Frames(Mathf.CeilToInt(s * 60f - 1e-3f)); }

		/// <summary>Marks a hierarchy as an asset (a prefab): not in the scene, never awoken.</summary>
		public static void MakePrefab(GameObject go) { go.asset = true; }

		/// <summary>A key held down for one frame.</summary>
		public static void Key(KeyCode key) { Input.pressed.Add(key); Runtime.Frame(); Input.pressed.Clear(); }

		/// <summary>A message to every behaviour of the active objects (OnApplicationPause, OnApplicationQuit).</summary>
		public static void ToAll(string message, object value)
		{
			Runtime.Send(Runtime.all.FindAll(go => go.activeInHierarchy), message, value, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>An IMGUI button clicked by its label, answered in the next frame's OnGUI.</summary>
		public static void ClickGui(string label) { GUI.clicked.Add(label); Runtime.Frame(); }

		/// <summary>The IMGUI lines of the last frame.</summary>
		public static string[] GuiLines { get { return GUI.lines.ToArray(); } }

		/// <summary>Clears the scene and the clock, as a new run of the player does.</summary>
		public static void Reset() { Runtime.Reset(); PlayerPrefs.Reload(); }
	}
}
