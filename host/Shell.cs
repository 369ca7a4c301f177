/*
 * Turns one text line into actions on the running game and returns any reply, with an empty string
 * meaning done. Run first handles the commands that need no object; the rest resolve a PATH
 * through Find and send input as NGUI messages, then advance one frame. Show walks the active
 * scene depth first and prints paths in the same form Find reads, so a printed path can be pasted
 * back into a command. Quit is set only by the quit command, and the caller that owns the loop
 * reads it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// The host's commands: game time, input to an active object as NGUI's camera sends it, messages,
/// keys, pause / resume / quit, and `show`, the screen as text with each object's PATH.
/// </summary>
public class Shell
{
	public bool Quit { get; private set; }

	/// <summary>
	/// The Java class and method that DeeplinkPlugin.GetAction calls, joined by a dot; the deeplink
	/// command sets and removes this entry.
	/// </summary>
	const string DeeplinkAction = "com.pririto.plugins.deeplink.DeeplinkPlugin.getAction";

	/// <summary>
	/// Malformed input ends in the catch below rather than an exception: a missing argument fails
	/// on args[n], a bad number fails in float.Parse and an unknown key name fails in Enum.Parse.
	/// </summary>
	public string Run(string line)
	{
		List<string> args = Split(line);
		// An empty or all-blank line does nothing and replies with nothing.
		if (args.Count == 0) return "";
		// Only the command word ignores case; paths and message names must match exactly.
		string cmd = args[0].ToLowerInvariant();
		try
		{
			switch (cmd)
			{
				// Seconds become frames at 60 a second, rounded up, so 0.5 gives 30 frames and
				// 0.01 gives 1.
				case "wait": Frames(Mathf.CeilToInt(Number(args[1]) * 60f)); return "";
				// The count is truncated, so 2.9 gives 2 frames; zero or a negative count runs
				// none.
				case "frames": Frames((int)Number(args[1])); return "";
				case "show": return Show();
				case "key": Step.Key((KeyCode)Enum.Parse(typeof(KeyCode), args[1], true)); return "";
				case "pause":
				// The pause command sends true and resume sends false. Through
				// App.OnApplicationPause(false), resume also starts a server sync.
				case "resume": Step.ToAll("OnApplicationPause", cmd == "pause"); Step.Frame(); return "";
				case "quit": Step.ToAll("OnApplicationQuit", null); Quit = true; return "";
				case "deeplink":
					// The device reports the launch action while the app resumes.
					AndroidJavaObject.Answers[DeeplinkAction] = args[1];
					Step.ToAll("OnApplicationPause", false);
					// The answer is removed before the frame, so only code that reads the action
					// during the OnApplicationPause(false) calls gets it.
					AndroidJavaObject.Answers.Remove(DeeplinkAction);
					Step.Frame();
					return "";
			}
			// This check comes after the first switch, so an unknown one-word command gets this
			// usage text rather than "unknown command".
			if (args.Count < 2) return "usage: " + cmd + " PATH";
			GameObject go = Find(args[1]);
			// With no object at that path, a click can target a GUI line whose text is exactly the
			// argument in square brackets; no other command can.
			if (go == null && cmd == "click" && Array.IndexOf(Step.GuiLines, "[" + args[1] + "]") >= 0)
			{
				Step.ClickGui(args[1]);
				return "";
			}
			// Find skips inactive objects, so an inactive one is reported as missing.
			if (go == null) return "no active object " + args[1];
			switch (cmd)
			{
				case "click":
					// Refuses the click and sends nothing when any UIButton on the object is
					// disabled.
					if (!Enabled(go)) return args[1] + " is disabled";
					// Press, release and click all arrive in the same frame, in the order NGUI's
					// camera sends them.
					Input(go, "OnPress", true);
					Input(go, "OnPress", false);
					Input(go, "OnClick", null);
					break;
				case "doubleclick":
					if (!Enabled(go)) return args[1] + " is disabled";
					Input(go, "OnDoubleClick", null);
					break;
				// Sends the press, the drag by the delta (args[2], args[3]), one frame, then the
				// release.
				case "drag":
					Input(go, "OnPress", true);
					Input(go, "OnDrag", new Vector2(Number(args[2]), Number(args[3])));
					Step.Frame();
					Input(go, "OnPress", false);
					break;
				case "send":
					// Without DontRequireReceiver, Unity logs an error when nothing on the object
					// handles the message.
					go.SendMessage(args[2], args.Count > 3 ? Argument(args[3]) : null);
					break;
				default: return "unknown command " + cmd;
			}
			// One frame after each object command lets its effects land before the next command.
			Step.Frame();
			return "";
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is ArgumentOutOfRangeException)
		{
			return "bad command: " + line;
		}
	}

	/// <summary>Frames at the pace of a device, 60 a second, so the server's answers come in between.</summary>
	static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
		{
			Step.Frame();
			System.Threading.Thread.Sleep(16);
		}
	}

	/// <summary>
	/// Invariant culture makes "0.5" parse in every locale, while "0,5" fails.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	/// <summary>A disabled UIButton has its collider off in NGUI: the object gets no input.</summary>
	static bool Enabled(GameObject go)
	{
		// An object with no UIButton counts as enabled.
		foreach (UIButton b in go.GetComponents<UIButton>()) if (!b.isEnabled) return false;
		return true;
	}

	static void Input(GameObject go, string message, object value)
	{
		// Messages to an inactive object are dropped, and a missing receiver raises no error.
		if (go.activeInHierarchy) go.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// Tries each reading in turn: an object at that path, even an inactive one, then an int, a
	/// float, a bool, and finally the plain text. For example, "5" gives 5, "2.5" gives 2.5f and
	/// "True" gives true.
	/// </summary>
	static object Argument(string s)
	{
		GameObject go = Find(s, false);
		if (go != null) return go;
		int i;
		if (int.TryParse(s, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
		float f;
		if (float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
		bool b;
		if (bool.TryParse(s, out b)) return b;
		return s;
	}

	/// <summary>
	/// Whitespace splits arguments except inside double quotes, and the quotes themselves are
	/// dropped. For example, `click "Main Menu/Play"` gives two arguments, and `a"b c"d` gives one,
	/// "ab cd".
	/// </summary>
	static List<string> Split(string line)
	{
		List<string> parts = new List<string>();
		StringBuilder cur = null;
		bool quoted = false;
		foreach (char c in line)
		{
			// Starting a builder at a quote makes `""` an empty argument rather than nothing.
			if (c == '"') { quoted = !quoted; if (cur == null) cur = new StringBuilder(); continue; }
			if (char.IsWhiteSpace(c) && !quoted)
			{
				if (cur != null) { parts.Add(cur.ToString()); cur = null; }
				continue;
			}
			if (cur == null) cur = new StringBuilder();
			cur.Append(c);
		}
		if (cur != null) parts.Add(cur.ToString());
		return parts;
	}

	static List<GameObject> Roots()
	{
		List<GameObject> roots = new List<GameObject>();
		foreach (GameObject go in UnityEngine.Object.FindObjectsOfType(typeof(GameObject)))
			if (go.transform.parent == null) roots.Add(go);
		return roots;
	}

	/// <summary>An active object by its PATH: names from the root joined by '/', or #n for the n-th child.</summary>
	public static GameObject Find(string path, bool activeOnly = true)
	{
		string[] parts = path.Split('/');
		// Roots take no #n; the first root with the name wins.
		GameObject go = Roots().Find(r => r.name == parts[0]);
		for (int i = 1; i < parts.Length && go != null; i++)
		{
			Transform t = go.transform, next = null;
			int index;
			// The index counts from zero, and an index past the last child ends the search with
			// null.
			if (parts[i].StartsWith("#") && int.TryParse(parts[i].Substring(1), out index)) next = index < t.childCount ? t.GetChild(index) : null;
			else foreach (Transform c in t) if (c.name == parts[i]) { next = c; break; }
			go = next == null ? null : next.gameObject;
		}
		// activeInHierarchy also requires every parent to be active.
		return go != null && (go.activeInHierarchy || !activeOnly) ? go : null;
	}

	/// <summary>
	/// Siblings that share a name get #index, counted from zero, because Find by name would only
	/// ever reach the first of them. For example, children Card, Card and Deck print as #0, #1 and
	/// Deck.
	/// </summary>
	static string Name(Transform t)
	{
		if (t.parent == null) return t.name;
		int same = 0, index = 0;
		for (int i = 0; i < t.parent.childCount; i++)
		{
			if (t.parent.GetChild(i).name == t.name) same++;
			if (t.parent.GetChild(i) == t) index = i;
		}
		return same > 1 ? "#" + index : t.name;
	}

	public static string Show()
	{
		StringBuilder sb = new StringBuilder();
		// The GUI lines and the volume are appended after all objects, and TrimEnd removes the
		// last newline.
		foreach (GameObject root in Roots()) Show(root.transform, root.name, sb);
		foreach (string line in Step.GuiLines) sb.AppendLine("gui: " + line);
		sb.AppendLine("volume: " + AudioListener.volume);
		return sb.ToString().TrimEnd();
	}

	static void Show(Transform t, string path, StringBuilder sb)
	{
		// An inactive object hides its whole subtree.
		if (!t.gameObject.activeInHierarchy) return;
		List<string> what = new List<string>();
		foreach (UIButton b in t.GetComponents<UIButton>()) what.Add(b.isEnabled ? "button" : "button (disabled)");
		foreach (UIToggle toggle in t.GetComponents<UIToggle>()) what.Add(toggle.value ? "toggle on" : "toggle off");
		// Disabled sprites and labels are left out, but buttons and toggles are always listed.
		foreach (UISprite s in t.GetComponents<UISprite>()) if (s.enabled) what.Add("sprite \"" + s.spriteName + "\"");
		// Newlines are escaped so that each object stays on one line.
		foreach (UILabel l in t.GetComponents<UILabel>()) if (l.enabled) what.Add("label \"" + l.text.Replace("\n", "\\n") + "\"");
		// Paths with spaces are quoted so Split reads them back as one argument; an object with
		// nothing to list prints no line, but its children are still visited.
		if (what.Count > 0) sb.AppendLine((path.Contains(" ") ? "\"" + path + "\"" : path) + ": " + string.Join(", ", what));
		foreach (Transform c in t) Show(c, path + "/" + Name(c), sb);
	}
}
