// Stand-in for the iTween library: ValueTo, MoveTo, ShakePosition, ShakeRotation and Stop. Each call
// adds an iTween component that runs over the frames after its delay; keys are matched without case;
// onupdate / oncomplete are called by SendMessage on their target (the tweened object by default).
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
	public enum EaseType { linear, easeInOutQuad, easeInExpo, easeOutExpo }
	public enum LoopType { none, pingPong }

	enum Kind { Value, Move, ShakePosition, ShakeRotation }

	Kind kind;
	Hashtable args;
	float time = 1f, delay, elapsed;
	EaseType ease = EaseType.easeOutExpo;
	LoopType loop = LoopType.none;
	bool isLocal;
	Vector3 start, end;
	object fromValue, toValue;

	public static void ValueTo(GameObject target, Hashtable args) { Launch(target, Kind.Value, args); }
	public static void MoveTo(GameObject target, Hashtable args) { Launch(target, Kind.Move, args); }
	public static void ShakePosition(GameObject target, Hashtable args) { Launch(target, Kind.ShakePosition, args); }
	public static void ShakeRotation(GameObject target, Hashtable args) { Launch(target, Kind.ShakeRotation, args); }

	public static void Stop(GameObject target)
	{
		foreach (iTween tween in target.GetComponents<iTween>()) Destroy(tween);
	}

	static void Launch(GameObject target, Kind kind, Hashtable raw)
	{
		Hashtable args = new Hashtable();
		foreach (DictionaryEntry e in raw) args[((string)e.Key).ToLowerInvariant()] = e.Value;
		iTween tween = target.AddComponent<iTween>();
		tween.kind = kind;
		tween.args = args;
		if (args.Contains("time")) tween.time = System.Convert.ToSingle(args["time"]);
		if (args.Contains("delay")) tween.delay = System.Convert.ToSingle(args["delay"]);
		// Only enum values are accepted here. A string easetype or looptype, which iTween also
		// accepts, throws InvalidCastException.
		if (args.Contains("easetype")) tween.ease = (EaseType)args["easetype"];
		if (args.Contains("looptype")) tween.loop = (LoopType)args["looptype"];
		if (args.Contains("islocal")) tween.isLocal = (bool)args["islocal"];
		tween.fromValue = args["from"];
		tween.toValue = args["to"];
		tween.start = kind == Kind.ShakeRotation ? target.transform.localEulerAngles : tween.isLocal || kind != Kind.Move ? target.transform.localPosition : target.transform.position;
		tween.end = tween.start;
		if (kind == Kind.Move)
		{
			if (args.Contains("position")) tween.end = (Vector3)args["position"];
			if (args.Contains("x")) tween.end.x = System.Convert.ToSingle(args["x"]);
			if (args.Contains("y")) tween.end.y = System.Convert.ToSingle(args["y"]);
			if (args.Contains("z")) tween.end.z = System.Convert.ToSingle(args["z"]);
		}
	}

	void Update()
	{
		if (args == null) return;
		if (delay > 0f) { delay -= Time.deltaTime; return; }
		elapsed += Time.deltaTime;
		float t = time > 0f ? Mathf.Clamp01(elapsed / time) : 1f;
		float p = loop == LoopType.pingPong && Mathf.FloorToInt(elapsed / Mathf.Max(time, 1e-4f)) % 2 == 1 ? 1f - t : t;
		Apply(p, t >= 1f);
		if (t < 1f) return;
		if (loop != LoopType.none) { elapsed = 0f; return; }
		// Only onupdate and oncomplete are sent here. iTween's onstart key is ignored.
		Callback("oncomplete", null);
		Destroy(this);
	}

	void Apply(float t, bool done)
	{
		float e = Ease(t);
		switch (kind)
		{
			case Kind.Value:
				object value = fromValue is Vector3 ? (object)Vector3.Lerp((Vector3)fromValue, (Vector3)toValue, e)
					: Mathf.Lerp(System.Convert.ToSingle(fromValue), System.Convert.ToSingle(toValue), e);
				// onupdate is sent only by ValueTo here. iTween sends it each frame for every kind
				// of tween.
				Callback("onupdate", value);
				break;
			case Kind.Move:
				Vector3 pos = Vector3.Lerp(start, end, e);
				if (isLocal) transform.localPosition = pos; else transform.position = pos;
				break;
			default:
				Vector3 amount = (Vector3)args["amount"];
				Vector3 offset = done ? Vector3.zero : Vector3.Scale(amount, new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f))) * (1f - t);
				if (kind == Kind.ShakePosition) transform.localPosition = start + offset;
				else transform.localEulerAngles = start + offset;
				break;
		}
	}

	float Ease(float t)
	{
		switch (ease)
		{
			case EaseType.linear: return t;
			case EaseType.easeInOutQuad: return t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
			case EaseType.easeInExpo: return t <= 0f ? 0f : Mathf.Pow(2f, 10f * (t - 1f));
			default: return t >= 1f ? 1f : 1f - Mathf.Pow(2f, -10f * t);
		}
	}

	void Callback(string key, object value)
	{
		string method = args[key] as string;
		if (string.IsNullOrEmpty(method)) return;
		GameObject target = args[key + "target"] as GameObject ?? gameObject;
		object param = args.Contains(key + "params") ? args[key + "params"] : value;
		target.SendMessage(method, param, SendMessageOptions.DontRequireReceiver);
	}
}
