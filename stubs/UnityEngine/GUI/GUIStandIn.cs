// Stand-in of the engine's API (stand-in part): how the player's clicks, typing, slides and input events reach the
// OnGUI passes of a frame, and the record of the controls drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class GUI
	{
		public static List<GuiRecord> StandInControls = new List<GuiRecord>();

		// Queues a click for the next frame (clicks queued together run in order) on the nth (0-based) control drawn last
		// frame with that text or tooltip: buttons, toggles and text fields are counted; failing that, any control of that
		// name (label, box, texture) gets the mouse events at its centre.
		public static bool StandInClick(string textOrTooltip, int nth)
		{
			List<GuiRecord> clickable = StandInControls.FindAll(r => Clickable(r.kind) && Named(r, textOrTooltip));
			List<GuiRecord> all = StandInControls.FindAll(r => Named(r, textOrTooltip));
			bool isClickable = nth >= 0 && nth < clickable.Count;
			if (!isClickable && (nth < 0 || nth >= all.Count))
			{
				return false;
			}
			Rect rect = (isClickable ? clickable[nth] : all[nth]).rect;
			s_clicks.Add(new Target { name = textOrTooltip, nth = nth, clickable = isClickable, byClick = true, at = new Vector2(rect.x + rect.width / 2, rect.y + rect.height / 2) });
			return true;
		}

		// Next frame, the text field with keyboard focus (the one last clicked or focused), else the only one drawn, else the
		// only one drawn inside a window, returns text.
		public static bool StandInType(string text)
		{
			int id = keyboard != 0 && s_lastIds.Contains(keyboard) ? keyboard : 0;
			if (id == 0)
			{
				List<int> fields = s_lastIds.FindAll(x => x != 0);
				if (fields.Count != 1)
				{
					fields = fields.FindAll(x => x >= 2000);
				}
				if (fields.Count != 1)
				{
					return false;
				}
				id = keyboard = fields[0];
			}
			s_typed = text;
			s_typedId = id;
			return true;
		}

		// Next frame, the nth (0-based) slider drawn returns value (clamped to its range).
		public static bool StandInSlide(int nth, float value)
		{
			if (nth < 0 || nth >= StandInControls.FindAll(r => r.kind.EndsWith("Slider")).Count)
			{
				return false;
			}
			s_slideNth = nth;
			s_slideValue = value;
			return true;
		}

		static Event NewEvent(EventType type, Vector2 screen, int button)
		{
			return new Event
			{
				type = type, screen = screen, button = button, clickCount = type == EventType.MouseDown || type == EventType.MouseUp ? 1 : 0,
				shift = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift),
				control = Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl),
				alt = Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)
			};
		}

		static char CharOf(KeyCode k, bool shift)
		{
			if (k == KeyCode.Return || k == KeyCode.KeypadEnter)
			{
				return '\n';
			}
			if (k >= KeyCode.Keypad0 && k <= KeyCode.Keypad9)
			{
				return (char)('0' + (k - KeyCode.Keypad0));
			}
			if (k == KeyCode.Tab || (k >= KeyCode.Space && k < KeyCode.Delete))
			{
				char c = (char)k;
				return shift && c >= 'a' && c <= 'z' ? char.ToUpperInvariant(c) : c;
			}
			return '\0';
		}

		// Called by the runtime once a frame: the mouse and key events of this frame, a queued click (MouseDown then
		// MouseUp), then a Repaint pass whose records become StandInControls.
		public static void StandInRunPasses(Action callAllOnGUI)
		{
			Vector3 saved = Input.mousePosition;
			Vector2 mouse = new Vector2(saved.x, Screen.height - saved.y);
			List<Event> passes = new List<Event>();
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButtonDown(b))
				{
					passes.Add(NewEvent(EventType.MouseDown, mouse, b));
				}
			}
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButton(b) && !Input.GetMouseButtonDown(b) && s_hasLast && (mouse.x != s_lastMouse.x || mouse.y != s_lastMouse.y))
				{
					Event drag = NewEvent(EventType.MouseDrag, mouse, b);
					drag.delta = new Vector2(mouse.x - s_lastMouse.x, mouse.y - s_lastMouse.y);
					passes.Add(drag);
					break;
				}
			}
			for (int b = 0; b < 3; b++)
			{
				if (Input.GetMouseButtonUp(b))
				{
					passes.Add(NewEvent(EventType.MouseUp, mouse, b));
				}
			}
			foreach (Target c in s_clicks)
			{
				passes.Add(NewEvent(EventType.MouseDown, c.at, 0));
				passes.Add(NewEvent(EventType.MouseUp, c.at, 0));
				passes[passes.Count - 2].standInClick = passes[passes.Count - 1].standInClick = c;
			}
			foreach (KeyCode k in Input.downOrder)
			{
				if (k < KeyCode.Mouse0 || k > KeyCode.Mouse6)
				{
					Event key = NewEvent(EventType.KeyDown, mouse, 0);
					key.keyCode = k;
					key.character = CharOf(k, key.shift);
					passes.Add(key);
				}
			}
			passes.Add(NewEvent(EventType.Repaint, mouse, 0));
			try
			{
				foreach (Event e in passes)
				{
					Target click = (Target)e.standInClick;
					if (click != null)
					{
						SetMouse(e, click.at);
					}
					else
					{
						Input.SetMouse(saved);
					}
					bool down = e.type == EventType.MouseDown;
					if (down && click != null)
					{
						s_hot = null;
					}
					s_cur = down ? click : (e.type == EventType.MouseUp || e.type == EventType.Repaint ? s_hot : null);
					s_rawDown = down && click == null;
					s_curCount = 0;
					s_sliders = 0;
					s_ox = s_oy = 0;
					s_win = -1;
					s_title = s_nextName = null;
					s_scopes.Clear();
					s_recs = new List<GuiRecord>();
					s_ids = new List<int>();
					s_fieldN.Clear();
					s_names.Clear();
					matrix = Matrix4x4.identity;
					s_skin = null;
					color = contentColor = backgroundColor = Color.white;
					enabled = true;
					changed = false;
					tooltip = string.Empty;
					depth = 0;
					Event.current = e;
					callAllOnGUI();
				}
				StandInControls = s_recs;
				s_lastIds = s_ids;
				if (keyboard != 0 && !s_ids.Contains(keyboard))
				{
					keyboard = 0;
				}
			}
			finally
			{
				Input.SetMouse(saved);
				Event.current = null;
				s_cur = null;
				s_clicks.Clear();
				s_typed = null;
				s_slideNth = -1;
				s_rawDown = false;
				s_lastMouse = mouse;
				s_hasLast = true;
			}
		}
	}
}
