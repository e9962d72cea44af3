/*
 * Stand-in for the Unity engine's immediate-mode GUI: GUI, GUILayout, GUIUtility, GUISkin,
 * GUIStyle and Texture2D. Nothing is drawn: each call records an entry in the frame's list, and the
 * first button whose rect holds the frame's click point answers true.
 */
using System.Collections.Generic;

namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
	}

	public class GUISkin : Object {
		public GUIStyle button = new GUIStyle(), label = new GUIStyle(), box = new GUIStyle();
	}

	public class Texture2D : Object {
		public int width, height;
		Color[] pixels;
		public Texture2D(int width, int height) {
			this.width = width;
			this.height = height;
			pixels = new Color[width * height];
		}
		public Color GetPixel(int x, int y) {
			return pixels[(int)Mathf.Clamp(y, 0, height - 1) * width + (int)Mathf.Clamp(x, 0, width - 1)];
		}
		public void SetPixel(int x, int y, Color c) { pixels[y * width + x] = c; }
	}

	public static class GUI {
		public class Entry {
			public string kind, text;
			public Rect rect;
			public float rotation;
		}
		internal static List<Entry> entries = new List<Entry>();
		internal static float rotation;
		public static GUISkin skin = new GUISkin();

		static void Add(string kind, Rect r, string text) {
			entries.Add(new Entry { kind = kind, rect = r, text = text, rotation = rotation });
		}
		public static void Box(Rect r, string text) { Add("box", r, text); }
		public static void Label(Rect r, string text) { Add("label", r, text); }
		public static void DrawTexture(Rect r, Texture2D t) { Add("texture", r, t == null ? "" : t.name); }
		public static bool Button(Rect r, string text) {
			Add("button", r, text);
			if (!Host.click.HasValue || !r.Contains(Host.click.Value)) return false;
			// the button uses up the click
			Host.click = null;
			return true;
		}
	}

	public static class GUILayout {
		public static void Label(string text) { GUI.Label(new Rect(0, 0, 8 * text.Length, 20), text); }
	}

	public static class GUIUtility {
		public static void RotateAroundPivot(float angle, Vector2 pivot) { GUI.rotation += angle; }
	}
}
