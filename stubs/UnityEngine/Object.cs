// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): identity, fake null after Destroy, components and activation, messages by name.
// The frame loop and the message machinery live in Runtime.cs.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		readonly int instanceId = ++nextId;
		string objectName = "";
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }
		public int GetInstanceID() { return instanceId; }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			return an || bn ? an && bn : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o == null ? destroyed : ReferenceEquals(this, o); }
		public override int GetHashCode() { return instanceId; }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object o) { if (!IsNull(o)) Runtime.destroyQueue.Add(o); }
		public static void DestroyImmediate(Object o) { Runtime.DestroyNow(o); }
		/// <summary>
		/// Does nothing here, unlike Unity, which keeps the object alive when a new scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object o) { }

		public static Object Instantiate(Object original) { return Runtime.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Runtime.Clone(original);
			Transform t = clone is GameObject ? ((GameObject)clone).transform : ((Component)clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Object o in Runtime.FindAll(type, false)) return o;
			return null;
		}
		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object[] FindObjectsOfType(Type type) { return Runtime.FindAll(type, false).ToArray(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfField = true;
		internal bool asset;
		/// <summary>
		/// A plain field that accepts any string, unlike Unity, which throws when a tag that is not
		/// defined in the project is set.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			Runtime.all.Add(this);
			Runtime.Attach(this, typeof(Transform));
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public bool activeSelf { get { return activeSelfField; } }
		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || asset || !activeSelfField) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (activeSelfField == value) return;
			bool was = activeInHierarchy;
			activeSelfField = value;
			if (was != activeInHierarchy) Runtime.ActivationChanged(this, !was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) { return Runtime.Attach(this, type); }
		public Component AddComponent(string className) { return AddComponent(Runtime.TypeByName(className)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components) if (c is T && !c.destroyed) list.Add((T)(object)c);
			return list.ToArray();
		}
		public T GetComponentInChildren<T>()
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : default(T);
		}
		public Component GetComponentInChildren(Type type)
		{
			foreach (Component c in Runtime.InHierarchy(this, false)) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			foreach (Component c in Runtime.InHierarchy(this, includeInactive)) if (c is T) list.Add((T)(object)c);
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Runtime.Send(new[] { this }, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> chain = new List<GameObject>();
			for (Transform t = transform; t != null; t = t.parent) chain.Add(t.gameObject);
			Runtime.Send(chain, methodName, value, options);
		}
		public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
		public void BroadcastMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			List<GameObject> tree = new List<GameObject>();
			foreach (Transform t in transform.SelfAndDescendants()) tree.Add(t.gameObject);
			Runtime.Send(tree, methodName, value, options);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Runtime.all.ToArray())
				if (go.activeInHierarchy && (go.name == name || Runtime.PathOf(go) == name.TrimStart('/'))) return go;
			return null;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return owner.GetComponentsInChildren<T>(includeInactive); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) { owner.SendMessage(methodName, value, options); }
		public void SendMessageUpwards(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { owner.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool enabledField = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return enabledField; }
			set
			{
				if (enabledField == value) return;
				enabledField = value;
				if (awoken && owner.activeInHierarchy) Runtime.Message(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { Runtime.AddInvoke(this, methodName, time, -1f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Runtime.AddInvoke(this, methodName, time, repeatRate); }
		public void CancelInvoke() { Runtime.invokes.RemoveAll(i => i.target == this); }

		public Coroutine StartCoroutine(IEnumerator routine) { return Runtime.StartCoroutine(this, routine); }
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitFor;
		internal int resumeFrame;
		internal float waitUntil;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction { }
}
