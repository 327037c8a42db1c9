// Stand-in for the Unity engine's immediate-mode GUI (GUI, GUIStyle, GUIContent, GUISkin). Nothing is
// rendered: each frame's draws are kept so the host can print what the screen shows. The engine is
// not on this machine.
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUISkin : Object { }

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize { get; set; } = 13;

		/// <summary>Roughly half the font size a character, and one line high.</summary>
		public Vector2 CalcSize(GUIContent content) =>
			new Vector2((content.text ?? "").Length * fontSize * 0.5f, fontSize * 1.2f);
	}

	public static class GUI
	{
		private static readonly Stack<Vector2> _Offsets = new Stack<Vector2>();
		private static readonly HashSet<string> _Pressed = new HashSet<string>();
		internal static List<string> draws = new List<string>();

		public static Color color { get; set; } = Color.white;
		public static GUISkin skin { get; set; }
		public static int depth { get; set; }

		private static Rect Place(Rect r)
		{
			foreach (var o in _Offsets) { r.x += o.x; r.y += o.y; }
			return r;
		}

		public static void DrawTexture(Rect position, Texture2D image)
		{
			if (image != null) draws.Add("texture " + image.name + " " + Place(position));
		}

		public static void Label(Rect position, string text, GUIStyle style) => draws.Add("label " + text);

		/// <summary>True when this frame's touch ends inside it, having begun on it while it was drawn.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			var r = Place(position);
			var button = "button " + text + " " + r;
			draws.Add(button);
			if (!(Input.touch is Touch t)) return false;
			var p = new Vector2(t.position.x, Screen.height - t.position.y);
			if (t.phase == TouchPhase.Began && r.Contains(p)) _Pressed.Add(button);
			return t.phase == TouchPhase.Ended && _Pressed.Remove(button) && r.Contains(p);
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) =>
			BeginScrollView(position, scrollPosition, viewRect, false, false);

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			_Offsets.Push(new Vector2(position.x - scrollPosition.x, position.y - scrollPosition.y));
			return scrollPosition;
		}

		public static void EndScrollView() => _Offsets.Pop();

		internal static void NewFrame()
		{
			if (Input.touch == null) _Pressed.Clear();
			draws = new List<string>();
			_Offsets.Clear();
		}
	}
}
