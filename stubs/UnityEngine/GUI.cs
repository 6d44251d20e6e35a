// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI drawn as text. Each OnGUI pass
// records the screen, a line a row (a horizontal group on one line), and hands this frame's click,
// typing or slider move to the control drawn with that text.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	internal static class Gui
	{
		internal static string click, typed;
		internal static int slider;
		internal static float sliderValue;
		static readonly List<string> lines = new List<string>();
		static readonly List<string> row = new List<string>();
		static readonly Stack<float> groupWidths = new Stack<float>();
		static int rowDepth, sliders;

		internal static void Pass()
		{
			lines.Clear();
			sliders = rowDepth = 0;
			GUI.enabled = true;
			foreach (MonoBehaviour b in Engine.Running()) Engine.Call(b, "OnGUI");
			foreach (GUIText t in Engine.Live<GUIText>().Where(t => t.enabled)) Add(t.text);
			while (lines.Count > 0 && lines[lines.Count - 1].Trim().Length == 0) lines.RemoveAt(lines.Count - 1);
			Engine.screen.Clear();
			foreach (string line in lines.Where((l, i) => l.Trim().Length > 0 || (i > 0 && lines[i - 1].Trim().Length > 0)))
			{
				Engine.screen.Add(line);
			}
		}

		internal static void Add(string text)
		{
			foreach (string piece in (text ?? "").TrimEnd('\n', ' ').Split('\n'))
			{
				if (rowDepth == 0) lines.Add(piece);
				else if (piece.Trim().Length > 0) row.Add(piece.Trim());
			}
		}

		internal static void BeginRow()
		{
			if (rowDepth++ == 0) row.Clear();
		}

		internal static void EndRow()
		{
			if (--rowDepth == 0 && row.Count > 0) lines.Add(string.Join("  ", row));
		}

		internal static bool Clicked(string text)
		{
			if (!GUI.enabled || click == null || click != text) return false;
			click = null;
			return true;
		}

		internal static void BeginGroup(Rect position)
		{
			groupWidths.Push(Mathf.Min(position.width, Width() - position.x));
		}

		internal static void EndGroup()
		{
			groupWidths.Pop();
		}

		internal static float Width()
		{
			return groupWidths.Count == 0 ? Screen.width : groupWidths.Peek();
		}

		internal static bool Slider(int number)
		{
			if (!GUI.enabled || slider != number) return false;
			slider = 0;
			return true;
		}

		internal static int NextSlider()
		{
			return ++sliders;
		}

		internal static string Type(string text, int maxLength)
		{
			if (!GUI.enabled || typed == null) return text;
			text = typed.Length > maxLength ? typed.Substring(0, maxLength) : typed;
			typed = null;
			return text;
		}
	}

	public static class GUI
	{
		public static GUISkin skin { get; set; }
		public static bool enabled { get; set; }

		/// <summary>
		/// Position and style are ignored, so the text goes into the printed lines wherever the
		/// call sits, unlike Unity, which draws the label inside the given rectangle.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Gui.Add(text);
		}

		public static void Label(Rect position, Texture image, GUIStyle style)
		{
			Gui.Add(image.name);
		}

		// A picture box shows as its picture's name and the width a group leaves of it.
		public static void Box(Rect position, Texture image)
		{
			Gui.Add(image.name + " (" + Mathf.Max(0, Mathf.Min(position.width, Gui.Width() - position.x)).ToString("0") + ")");
		}

		public static void BeginGroup(Rect position)
		{
			Gui.BeginGroup(position);
		}

		public static void EndGroup()
		{
			Gui.EndGroup();
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// The area, vertical-group and flexible-space calls do nothing in this stub, unlike Unity,
		/// where they place and stack the controls laid out between them.
		/// </summary>
		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static void BeginVertical() { }
		public static void EndVertical() { }
		public static void BeginHorizontal() { Gui.BeginRow(); }
		public static void EndHorizontal() { Gui.EndRow(); }
		public static void FlexibleSpace() { }
		/// <summary>
		/// The scroll position is handed back unchanged, unlike Unity, which returns the position
		/// after the user scrolls.
		/// </summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
		public static void EndScrollView() { }
		/// <summary>
		/// The expand flag is ignored, unlike Unity, where the returned option carries it into
		/// layout.
		/// </summary>
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(); }

		public static void Label(string text, params GUILayoutOption[] options)
		{
			Gui.Add(text);
		}

		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			Gui.Add(text);
		}

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			Gui.Add("[" + text + "]");
			return Gui.Clicked(text);
		}

		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options)
		{
			return Button(text, options);
		}

		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options)
		{
			return Button(image.name, options);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options)
		{
			Gui.Add((value ? "[x] " : "[ ] ") + text);
			return Gui.Clicked(text) ? !value : value;
		}

		public static float HorizontalSlider(float value, float leftValue, float rightValue, params GUILayoutOption[] options)
		{
			int number = Gui.NextSlider();
			Gui.Add("<slider " + number + ": " + value.ToString("0.00", System.Globalization.CultureInfo.InvariantCulture) + ">");
			return Gui.Slider(number) ? Mathf.Clamp(Gui.sliderValue, leftValue, rightValue) : value;
		}

		public static string TextField(string text, int maxLength, params GUILayoutOption[] options)
		{
			text = Gui.Type(text, maxLength);
			Gui.Add("[" + text + "|]");
			return text;
		}
	}
}
