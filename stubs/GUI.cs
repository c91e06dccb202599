/*
 * Stand-in for the game engine's immediate-mode GUI, screen and input (not the engine): GUI
 * records each control a frame draws into GUI.drawn, with its rect on screen, its text or texture,
 * its style and GUI.color's alpha, so a host can print what a player would see. The pointer and
 * its click are set by the host; a click counts for one frame, for the first button that holds
 * the pointer. Inside groups and scroll views, rects and Event.current.mousePosition are relative
 * to the group, as in the engine.
 */
using System.Collections.Generic;

namespace UnityEngine {

	public struct Vector2 {
		public float x;
		public float y;
		public static Vector2 zero = new Vector2(0, 0);

		public Vector2(float x, float y) {
			this.x = x; this.y = y;
		}
	}

	public struct Vector3 {
		public float x;
		public float y;
		public float z;
		public static Vector3 zero = new Vector3(0, 0, 0);

		public Vector3(float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
	}

	public struct Color {
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float r, float g, float b, float a) {
			this.r = r; this.g = g; this.b = b; this.a = a;
		}
	}

	public struct Rect {
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) {
			this.x = x; this.y = y; this.width = width; this.height = height;
		}

		public bool Contains(Vector2 point) {
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString() {
			return "(" + x.ToString("0.#") + ", " + y.ToString("0.#") + ", " + width.ToString("0.#") + ", " + height.ToString("0.#") + ")";
		}
	}

	public enum KeyCode { Escape }

	public static class Screen {
		public static int width = 1000;
		public static int height = 600;
		public static bool fullScreen;
		public static bool showCursor = true;
	}

	public static class Input {
		internal static Vector2 pointer;
		internal static bool clicked;

		/// <summary>
		/// The pointer with the engine's bottom-left origin.
		/// </summary>
		public static Vector3 mousePosition {
			get { return new Vector3(pointer.x, Screen.height - pointer.y, 0); }
		}

		public static bool GetMouseButtonUp(int button) {
			return button == 0 && clicked;
		}

		public static bool GetKey(KeyCode key) {
			return false;
		}
	}

	public enum EventType { MouseUp, Repaint }

	/// <summary>
	/// OnGUI runs once a frame, for the mouse-up when the frame has a click, else for the repaint.
	/// </summary>
	public class Event {
		public Vector2 mousePosition;
		public EventType type;

		public static Event current {
			get { return new Event { mousePosition = new Vector2(Input.pointer.x - GUI.offset.x, Input.pointer.y - GUI.offset.y), type = Input.clicked ? EventType.MouseUp : EventType.Repaint }; }
		}
	}

	public class GUIStyleState {
		public Texture2D background;
	}

	public class GUIStyle {
		public string name;
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public class GUISkin : Object {
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle GetStyle(string styleName) {
			return System.Array.Find(customStyles, s => s.name == styleName);
		}
	}

	/// <summary>
	/// One control as drawn: its kind, rect on screen, text or texture name, style and alpha.
	/// </summary>
	public class Drawn {
		public string kind;
		public Rect rect;
		public string label;
		public string style;
		public float alpha;

		public override string ToString() {
			return kind + " " + rect + " \"" + label + "\"" + (style != null ? " style " + style : "") + " alpha " + alpha.ToString("0.##");
		}
	}

	public static class GUI {
		public static GUISkin skin;
		public static Color color = new Color(1, 1, 1, 1);
		public static int depth;
		public static List<Drawn> drawn = new List<Drawn>();
		internal static Vector2 offset;
		internal static bool clickTaken;
		private static Stack<Vector2> groups = new Stack<Vector2>();

		public static void DrawTexture(Rect position, Texture image) {
			record("texture", position, image?.name, null);
		}

		public static void BeginGroup(Rect position) {
			groups.Push(offset);
			offset = new Vector2(offset.x + position.x, offset.y + position.y);
		}

		public static void BeginGroup(Rect position, string text) {
			BeginGroup(position);
		}

		public static void EndGroup() {
			offset = groups.Pop();
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) {
			BeginGroup(new Rect(position.x - scrollPosition.x, position.y - scrollPosition.y, viewRect.width, viewRect.height));
			return scrollPosition;
		}

		public static void EndScrollView() {
			EndGroup();
		}

		/// <summary>
		/// Answers true on a click's frame for the first button that holds the pointer.
		/// </summary>
		public static bool Button(Rect position, string text, string style) {
			Drawn d = record("button", position, text, style);
			bool hit = Input.clicked && !clickTaken && d.rect.Contains(Input.pointer);
			clickTaken |= hit;
			return hit;
		}

		public static void Box(Rect position, string text) {
			record("box", position, text, null);
		}

		public static void Box(Rect position, string text, string style) {
			record("box", position, text, style);
		}

		/// <summary>
		/// An empty text shows the style's background in the current skin, hovered or not.
		/// </summary>
		private static Drawn record(string kind, Rect position, string label, string style) {
			Rect onScreen = new Rect(position.x + offset.x, position.y + offset.y, position.width, position.height);
			GUIStyle s = (style != null && skin != null) ? skin.GetStyle(style) : null;
			if(string.IsNullOrEmpty(label) && s != null) label = (onScreen.Contains(Input.pointer) ? s.hover : s.normal).background?.name;
			Drawn d = new Drawn { kind = kind, rect = onScreen, label = label, style = style, alpha = color.a };
			drawn.Add(d);
			return d;
		}
	}
}
