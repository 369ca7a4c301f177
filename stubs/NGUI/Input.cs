// Stand-in for NGUI's input side: UICamera (whose messages the host sends), EventDelegate, UIButton,
// UIButtonMessage, UIButtonActivate, UIEventListener, UIToggle, UIProgressBar/UISlider/UIScrollBar
// and UIPopupList. Each reacts to the Unity messages NGUI's camera sends (OnClick, OnPress, ...).
using System;
using System.Collections.Generic;
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public enum ClickNotification { None, Always, BasedOnDelta }

	public class MouseOrTouch
	{
		public ClickNotification clickNotification = ClickNotification.Always;
	}

	public static MouseOrTouch currentTouch = new MouseOrTouch();
}

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	public MonoBehaviour target;
	public string methodName;
	Callback mCallback;

	public EventDelegate() { }
	public EventDelegate(Callback call) { mCallback = call; }
	public EventDelegate(MonoBehaviour target, string methodName) { this.target = target; this.methodName = methodName; }

	public void Execute()
	{
		// Reaches a named method through SendMessage, unlike NGUI, which binds it by reflection;
		// here a missing method does nothing.
		if (mCallback != null) mCallback();
		else if (target != null && !string.IsNullOrEmpty(methodName)) target.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		foreach (EventDelegate del in list.ToArray()) del.Execute();
	}

	/// <summary>
	/// Adds the callback even when it is already in the list, so it then runs twice; NGUI's Add
	/// skips one that is already there.
	/// </summary>
	public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }
}

public class UIButton : MonoBehaviour
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	[SerializeField] bool mEnabled = true;

	/// <summary>A disabled button gets no input, as its collider is off in NGUI.</summary>
	public bool isEnabled
	{
		get { return mEnabled && enabled; }
		set { mEnabled = value; }
	}

	/// <summary>
	/// The body is empty here, while NGUI's button changes its color state on press.
	/// </summary>
	protected virtual void OnPress(bool isPressed) { }

	protected virtual void OnClick()
	{
		if (!isEnabled) return;
		EventDelegate.Execute(onClick);
	}
}

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (string.IsNullOrEmpty(functionName)) return;
		GameObject to = target != null ? target : gameObject;
		to.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}

public class UIButtonActivate : MonoBehaviour
{
	public GameObject target;
	public bool state = true;

	void OnClick() { if (target != null) NGUITools.SetActive(target, state); }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	void OnClick() { if (onClick != null) onClick(gameObject); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

/// <summary>A checkbox; toggles in the same group are radio buttons (one on at a time).</summary>
public class UIToggle : MonoBehaviour
{
	public static UIToggle current;
	public int group = 0;
	public bool startsActive = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive;
	bool mStarted;

	void Start()
	{
		if (!mStarted) { mStarted = true; mIsActive = startsActive; }
	}

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) { mStarted = true; }
			if (mIsActive == value) return;
			if (group != 0 && value)
				foreach (UIToggle other in FindObjectsOfType(typeof(UIToggle)))
					if (other != this && other.group == group) other.value = false;
			mIsActive = value;
			UIToggle previous = current;
			current = this;
			EventDelegate.Execute(onChange);
			current = previous;
		}
	}

	public bool isChecked { get { return value; } set { this.value = value; } }

	void OnClick()
	{
		if (group != 0 && value) return;
		value = !value;
	}
}

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] float mValue = 1f;

	/// <summary>As NGUI, listeners hear the starting value once.</summary>
	void Start() { EventDelegate.Execute(onChange); }

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			// Only stores the value and notifies; foregroundWidget is never touched, unlike NGUI,
			// which redraws the bar to the new value.
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar
{
	public float sliderValue { get { return value; } set { this.value = value; } }
}

public class UIScrollBar : UISlider
{
	public float scrollValue { get { return value; } set { this.value = value; } }
}

public class UIPopupList : MonoBehaviour
{
	public static UIPopupList current;
	public List<string> items = new List<string>();
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] string mSelectedItem;

	public string value
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			current = this;
			EventDelegate.Execute(onChange);
			current = null;
		}
	}
}
