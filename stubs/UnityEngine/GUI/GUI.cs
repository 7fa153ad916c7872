// Stand-in of the engine's API: GUI, the immediate-mode controls. Nothing is drawn: each pass records the controls
// (GUI.StandInControls), and the player's clicks, typing and slides reach the controls through the passes' events.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public partial class GUI
	{
		public delegate void WindowFunction(int id);

		public static Color color = Color.white, contentColor = Color.white, backgroundColor = Color.white;
		public static bool enabled = true, changed;
		public static int depth;

		static string s_tooltip = string.Empty;
		public static string tooltip { get { return s_tooltip; } set { s_tooltip = value ?? string.Empty; } }

		static GUISkin s_skin, s_default;
		public static GUISkin skin
		{
			get { return s_skin != null ? s_skin : (s_default ?? (s_default = new GUISkin())); }
			set { s_skin = value; }
		}

		static Matrix4x4 s_matrix = Matrix4x4.identity, s_inverse = Matrix4x4.identity;
		public static Matrix4x4 matrix { get { return s_matrix; } set { s_matrix = value; s_inverse = value.inverse; } }

		// --- pass state ---
		class Target { public string name; public int nth; public bool clickable, byClick; public Vector2 at; }
		struct Scope { public float x, y; public int win; public string title, tip; }
		const int None = 0, Pressed = 1, Released = 2, Held = 3;
		static readonly List<Target> s_clicks = new List<Target>();
		static Target s_hot, s_cur;
		static int s_curCount, s_sliders, s_slideNth = -1, s_typedId;
		static bool s_rawDown;
		static float s_slideValue, s_ox, s_oy;
		static int s_win = -1;
		static string s_title, s_typed, s_nextName, s_focusName;
		static Vector2 s_lastMouse;
		static bool s_hasLast;
		static readonly List<Scope> s_scopes = new List<Scope>();
		static List<GuiRecord> s_recs = new List<GuiRecord>();
		static List<int> s_ids = new List<int>(), s_lastIds = new List<int>();
		static readonly Dictionary<int, int> s_fieldN = new Dictionary<int, int>();
		static readonly Dictionary<int, string> s_names = new Dictionary<int, string>();
		internal static int keyboard;

		internal static Vector2 ToScreen(Vector2 p)
		{
			Vector3 q = s_matrix.MultiplyPoint3x4(new Vector3(p.x + s_ox, p.y + s_oy, 0));
			return new Vector2(q.x, q.y);
		}

		internal static Vector2 ToLocal(Vector2 screen)
		{
			Vector3 q = s_inverse.MultiplyPoint3x4(new Vector3(screen.x, screen.y, 0));
			return new Vector2(q.x - s_ox, q.y - s_oy);
		}

		static bool Clickable(string kind)
		{
			return kind == "Button" || kind == "Toggle" || kind == "RepeatButton" || kind == "TextField" || kind == "TextArea";
		}

		static bool Named(GuiRecord r, string name) { return r.text == name || (name.Length > 0 && r.tooltip == name); }

		// Records a control and says what the current event does to it.
		static int Do(string kind, Rect r, string text, string tip, int id)
		{
			Vector2 a = ToScreen(new Vector2(r.x, r.y)), b = ToScreen(new Vector2(r.x + r.width, r.y + r.height));
			GuiRecord rec = new GuiRecord { window = s_win, windowTitle = s_title, kind = kind, text = text ?? string.Empty, tooltip = tip ?? string.Empty, rect = new Rect(a.x, a.y, b.x - a.x, b.y - a.y) };
			bool click = Clickable(kind);
			Event e = Event.current;
			bool isTarget = false;
			if (s_cur != null && (click || !s_cur.clickable) && Named(rec, s_cur.name))
			{
				isTarget = s_curCount++ == s_cur.nth;
			}
			else if (s_rawDown && s_cur == null && click && enabled && e.type == EventType.MouseDown && r.Contains(e.mousePosition))
			{
				string name = rec.text.Length > 0 ? rec.text : rec.tooltip;
				int n = s_recs.FindAll(x => Clickable(x.kind) && Named(x, name)).Count;
				s_cur = new Target { name = name, nth = n, clickable = true };
				s_curCount = n + 1;
				isTarget = true;
			}
			if (isTarget && s_cur.byClick && e.type == EventType.MouseDown)
			{
				s_cur.at = new Vector2(a.x + (b.x - a.x) / 2, a.y + (b.y - a.y) / 2);
				SetMouse(e, s_cur.at);
			}
			s_recs.Add(rec);
			s_ids.Add(id);
			if (s_nextName != null && id != 0)
			{
				s_names[id] = s_nextName;
				if (s_nextName == s_focusName)
				{
					keyboard = id;
					s_focusName = null;
				}
			}
			s_nextName = null;
			bool inside = r.Contains(e.mousePosition);
			if (inside && rec.tooltip.Length > 0)
			{
				tooltip = rec.tooltip;
			}
			if (!isTarget || !click || !enabled)
			{
				return None;
			}
			switch (e.type)
			{
				case EventType.MouseDown:
					s_hot = s_cur;
					e.Use();
					if (id != 0)
					{
						keyboard = id;
					}
					return Pressed;
				case EventType.MouseUp:
					bool hit = s_hot.byClick || inside;
					s_hot = null;
					e.Use();
					return hit ? Released : None;
				case EventType.Repaint:
					return inside ? Held : None;
			}
			return None;
		}

		static void SetMouse(Event e, Vector2 screen)
		{
			e.screen = screen;
			Input.SetMouse(new Vector3(screen.x, Screen.height - screen.y, 0));
		}

		static void Push(float x, float y, bool window, int win, string title)
		{
			s_scopes.Add(new Scope { x = s_ox, y = s_oy, win = s_win, title = s_title, tip = window ? tooltip : null });
			if (window)
			{
				s_ox = x;
				s_oy = y;
				s_win = win;
				s_title = title;
				tooltip = string.Empty;
			}
			else
			{
				s_ox += x;
				s_oy += y;
			}
		}

		static void Pop()
		{
			if (s_scopes.Count == 0)
			{
				return;
			}
			Scope s = s_scopes[s_scopes.Count - 1];
			s_scopes.RemoveAt(s_scopes.Count - 1);
			s_ox = s.x;
			s_oy = s.y;
			s_win = s.win;
			s_title = s.title;
			if (s.tip != null)
			{
				tooltip = s.tip;
			}
		}

		// --- controls ---
		public static bool Button(Rect position, string text) { return Button(position, new GUIContent(text)); }
		/// <summary>
		/// The style argument is ignored here, since nothing is drawn; Unity draws the button with
		/// that style.
		/// </summary>
		public static bool Button(Rect position, string text, GUIStyle style) { return Button(position, new GUIContent(text)); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return Button(position, content); }
		public static bool Button(Rect position, GUIContent content) { return Do("Button", position, content.text, content.tooltip, 0) == Released; }


		public static bool Toggle(Rect position, bool value, GUIContent content)
		{
			if (Do("Toggle", position, content.text, content.tooltip, 0) != Released)
			{
				return value;
			}
			changed = true;
			return !value;
		}

		public static void Label(Rect position, string text) { Label(position, new GUIContent(text)); }
		public static void Label(Rect position, GUIContent content) { Do("Label", position, content.text, content.tooltip, 0); }

		public static void Box(Rect position, string text) { Box(position, new GUIContent(text)); }
		public static void Box(Rect position, GUIContent content) { Do("Box", position, content.text, content.tooltip, 0); }

		public static void DrawTexture(Rect position, Texture image) { Do("Texture", position, image != null ? image.name : string.Empty, string.Empty, 0); }

		public static string TextField(Rect position, string text) { return Field("TextField", position, text); }
		public static string TextArea(Rect position, string text) { return Field("TextArea", position, text); }

		/// <summary>
		/// Only text queued by StandInType changes a field here, and KeyDown events in the pass
		/// never edit it, unlike Unity, where the field with keyboard focus takes the typed keys.
		/// </summary>
		static string Field(string kind, Rect position, string text)
		{
			int n;
			s_fieldN.TryGetValue(s_win, out n);
			s_fieldN[s_win] = ++n;
			int id = (s_win + 2) * 1000 + n;
			if (s_typed != null && id == s_typedId)
			{
				text = s_typed;
				s_typed = null;
				changed = true;
			}
			Do(kind, position, text, string.Empty, id);
			return text;
		}

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return Slider("HorizontalSlider", position, value, leftValue, rightValue); }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return Slider("VerticalSlider", position, value, topValue, bottomValue); }

		/// <summary>
		/// Only a value queued by StandInSlide moves a slider here, and mouse drags on the thumb
		/// never do, unlike Unity, where dragging changes the value.
		/// </summary>
		static float Slider(string kind, Rect position, float value, float a, float b)
		{
			if (s_sliders++ == s_slideNth)
			{
				value = Math.Max(Math.Min(a, b), Math.Min(Math.Max(a, b), s_slideValue));
				s_slideNth = -1;
				changed = true;
			}
			Do(kind, position, value.ToString("0.###", CultureInfo.InvariantCulture), string.Empty, 0);
			return value;
		}

		// Calls the window function at once; the controls inside are in the window's coordinates.
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text) { return Window(id, clientRect, func, new GUIContent(text)); }
		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content)
		{
			Do("Window", clientRect, content.text, content.tooltip, 0);
			s_recs[s_recs.Count - 1].window = id;
			s_recs[s_recs.Count - 1].windowTitle = content.text;
			Push(clientRect.x, clientRect.y, true, id, content.text);
			try
			{
				func(id);
			}
			finally
			{
				Pop();
			}
			// The rect comes back as given, so a window never moves here, while in Unity the
			// returned rect carries the player's drags.
			return clientRect;
		}

		/// <summary>
		/// An empty body, so no window can be dragged, unlike Unity, where this lets the player
		/// drag the window by its whole area.
		/// </summary>
		public static void DragWindow() { }

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			Push(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y, false, 0, null);
			return scrollPosition;
		}
		public static void EndScrollView() { Pop(); }

		public static void SetNextControlName(string name) { s_nextName = name; }
		public static void FocusControl(string name) { s_focusName = name; }
	}
}
