// Stand-in of the engine's API: Input; keys, buttons, axes and the mouse are set by the player's Input.StandIn* calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>(), release = new HashSet<KeyCode>();
		static readonly HashSet<string> bHeld = new HashSet<string>(), bDown = new HashSet<string>(), bUp = new HashSet<string>(), bRelease = new HashSet<string>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static readonly List<KeyCode> downOrder = new List<KeyCode>();
		static Vector3 mouse;

		public static Vector3 mousePosition { get { return mouse; } }
		public static bool anyKeyDown { get { return down.Count > 0; } }

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// A button name that was never set gives false here, unlike Unity, which throws an
		/// ArgumentException for a name not set up in the input manager.
		/// </summary>
		public static bool GetButton(string name) { return bHeld.Contains(name); }
		public static bool GetButtonDown(string name) { return bDown.Contains(name); }
		public static bool GetButtonUp(string name) { return bUp.Contains(name); }
		/// <summary>
		/// The set value comes back at once, with 0 for an unknown name, while Unity smooths
		/// keyboard axes over frames and throws for an axis not set up.
		/// </summary>
		public static float GetAxis(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0; }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }

		// --- the player's controls ---
		public static void StandInSetKey(KeyCode k, bool isHeld)
		{
			if (isHeld && held.Add(k))
			{
				down.Add(k);
				downOrder.Add(k);
			}
			else if (!isHeld && held.Remove(k))
			{
				up.Add(k);
			}
		}

		// Down during the next frame (with a KeyDown GUI event), released at its end.
		public static void StandInKeyDown(KeyCode k)
		{
			if (!held.Contains(k))
			{
				release.Add(k);
			}
			held.Add(k);
			if (down.Add(k))
			{
				downOrder.Add(k);
			}
		}

		public static void StandInSetButton(string name, bool isHeld)
		{
			if (isHeld && bHeld.Add(name))
			{
				bDown.Add(name);
			}
			else if (!isHeld && bHeld.Remove(name))
			{
				bUp.Add(name);
			}
		}

		public static void StandInButtonDown(string name)
		{
			if (bHeld.Add(name))
			{
				bRelease.Add(name);
			}
			bDown.Add(name);
		}

		public static void StandInSetAxis(string name, float v) { axes[name] = v; }
		public static void StandInSetMouseButton(int b, bool isHeld) { StandInSetKey(KeyCode.Mouse0 + b, isHeld); }
		public static void StandInSetMousePosition(Vector3 screenPos) { mouse = screenPos; }
		internal static void SetMouse(Vector3 p) { mouse = p; }

		// Called by the runtime at the end of every frame: this frame's downs and ups end; one-frame presses are released.
		public static void StandInEndFrame()
		{
			down.Clear();
			up.Clear();
			downOrder.Clear();
			bDown.Clear();
			bUp.Clear();
			foreach (KeyCode k in release)
			{
				held.Remove(k);
				up.Add(k);
			}
			release.Clear();
			foreach (string b in bRelease)
			{
				bHeld.Remove(b);
				bUp.Add(b);
			}
			bRelease.Clear();
		}
	}
}
