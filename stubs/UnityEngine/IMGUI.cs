// Stand-in for Unity's immediate-mode GUI (GUI, GUILayout, GUIStyle, GUISkin): nothing is drawn;
// each frame's labels and buttons are kept as text lines for the host's `show`, and a button
// answers true in the frame after the host clicked its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight }

	public class Texture : Object { }

	public class Texture2D : Texture
	{
		/// <summary>
		/// The size is ignored and no pixels are held, unlike Unity, which allocates a texture of
		/// that size.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public int fontSize;
		public float fixedWidth, fixedHeight;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUISkin : Object
	{
		public GUIStyle button = new GUIStyle(), label = new GUIStyle();
		public GUIStyle horizontalScrollbar = new GUIStyle(), verticalScrollbar = new GUIStyle();
		public GUIStyle horizontalScrollbarThumb = new GUIStyle(), verticalScrollbarThumb = new GUIStyle();
	}

	public sealed class GUILayoutOption { }

	public static class GUI
	{
		internal static readonly List<string> lines = new List<string>();
		internal static readonly HashSet<string> clicked = new HashSet<string>();
		public static GUISkin skin;
		public static Color color = Color.white;
	}

	public static class GUILayout
	{
		/// <summary>
		/// These options ignore their sizes, unlike Unity, where they constrain the layout.
		/// </summary>
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static GUILayoutOption MinWidth(float width) { return new GUILayoutOption(); }
		public static GUILayoutOption MinHeight(float height) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options) { GUI.lines.Add(text.TrimEnd('\n')); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(text); }
		public static void Box(string text, params GUILayoutOption[] options) { Label(text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			GUI.lines.Add("[" + text + "]");
			return GUI.clicked.Remove(text);
		}

		public static void BeginArea(Rect area) { }
		public static void EndArea() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
		public static void BeginVertical(params GUILayoutOption[] options) { }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { }
		public static void EndVertical() { }
		/// <summary>
		/// Returns the position unchanged, unlike Unity, which returns it moved by the user's
		/// scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) { return scrollPosition; }
		public static void EndScrollView() { }
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new() { return new T(); }
	}
}
