// Stand-in for Unity's immediate-mode GUI (GUI, GUISkin, GUIStyle, GUIContent, Event). Nothing is
// drawn: GUI.Label prints its text and colour in the place of the renderer.
using System;

namespace UnityEngine
{
	public enum EventType { Layout, Repaint }

	public class Event
	{
		public EventType type;

		public static Event current { get; internal set; }
	}

	public class GUIContent
	{
		public string text;

		public GUIContent(string text)
		{
			this.text = text;
		}
	}

	public class GUIStyle
	{
		public float lineHeight = 20f;

		/// <summary>
		/// One line height for each line of the text; lines are not wrapped.
		/// </summary>
		public float CalcHeight(GUIContent content, float width)
		{
			return lineHeight * (content.text ?? string.Empty).Split('\n').Length;
		}
	}

	public class GUISkin
	{
		public GUIStyle label = new GUIStyle();
	}

	public static class GUI
	{
		public static Color contentColor = Color.white;
		public static GUISkin skin = new GUISkin();

		public static void Label(Rect position, string text)
		{
			Console.WriteLine("[GUI " + contentColor + "] " + text);
		}
	}
}
