// Stand-in for NGUI's tweens (UITweener and TweenAlpha/Position/Scale/Rotation): they run over the
// frames after their delay, sample the eased factor, and when done disable themselves and call their
// finish callback (eventReceiver + callWhenFinished).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn }

	public Method method = Method.Linear;
	public float delay = 0f;
	public float duration = 1f;
	public int tweenGroup = 0;
	public GameObject eventReceiver;
	public string callWhenFinished;

	bool mStarted;
	float mStartTime, mDuration, mAmountPerDelta = 1000f, mFactor;

	public float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	void Update()
	{
		if (!mStarted) { mStarted = true; mStartTime = Time.time + delay; }
		if (Time.time < mStartTime) return;
		// Progress follows Time.deltaTime, so the tween slows or stops with Time.timeScale, while
		// NGUI's tweens run on real time by default.
		mFactor += amountPerDelta * Time.deltaTime;
		if (duration == 0f || mFactor > 1f || mFactor < 0f)
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
		}
		else Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		OnUpdate(val, isFinished);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta) * (forward ? 1f : -1f);
		enabled = true;
		Update();
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.mStarted = false;
		comp.duration = duration;
		comp.mFactor = 0f;
		comp.mAmountPerDelta = Mathf.Abs(comp.amountPerDelta);
		// eventReceiver and callWhenFinished keep their earlier values, so a reused tween calls
		// the old receiver again; NGUI's Begin clears both.
		comp.enabled = true;
		if (duration <= 0f) { comp.Sample(1f, true); comp.enabled = false; }
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		float value = Mathf.Lerp(from, to, factor);
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.alpha = value;
		UIPanel p = GetComponent<UIPanel>();
		if (p != null) p.alpha = value;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from * (1f - factor) + to * factor; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		if (duration <= 0f) go.transform.localPosition = pos;
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one, to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from * (1f - factor) + to * factor; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		if (duration <= 0f) go.transform.localScale = scale;
		return comp;
	}
}

public class TweenRotation : UITweener
{
	public Vector3 from, to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}

/// <summary>NGUI's spring to a position: the stand-in keeps its strength; nothing moves.</summary>
public class SpringPosition : MonoBehaviour
{
	public float strength = 10f;
}

/// <summary>Moves the object from where it is (or from) to the target's position.</summary>
public class TweenTransform : UITweener
{
	public Transform from, to;
	Vector3 mStart;
	bool mStartSet;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		if (to == null) return;
		if (!mStartSet) { mStart = from != null ? from.position : transform.position; mStartSet = true; }
		// Only the world position moves; NGUI's TweenTransform also blends rotation and scale
		// toward the target's.
		transform.position = mStart * (1f - factor) + to.position * factor;
	}

	public static TweenTransform Begin(GameObject go, float duration, Transform to)
	{
		TweenTransform comp = Begin<TweenTransform>(go, duration);
		comp.to = to;
		comp.mStartSet = false;
		return comp;
	}
}
