// The player's typed commands (see README): each runs against the engine stand-in's scene, GUI and input.
using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;

public static class Commands
{
	public static TextWriter Out = Console.Out;
	/// <summary>
	/// Set by the quit command or once Frames sees Runtime.QuitRequested; Program's read loop and
	/// Frames both stop on it.
	/// </summary>
	public static bool Quit;
	/// <summary>
	/// Starts null, so the first frame after a load prints the scene's name; after that only
	/// changes are printed.
	/// </summary>
	static string lastScene;

	// Makes the folders an installed game has, hands scene building to Scenes and loads the first scene.
	public static void Start(string scene, TextWriter output)
	{
		Out = output;
		// Both quit flags are cleared so a fresh Start can run frames again.
		Quit = Runtime.QuitRequested = false;
		foreach (string dir in new string[] { "robots", "levels", "MeshSuit", Application.dataPath })
		{
			Directory.CreateDirectory(dir);
		}
		// The builder must be set before LoadScene, which goes through it; Scenes.Build throws for
		// a name it has no case for.
		Runtime.SceneBuilder = Scenes.Build;
		Runtime.LoadScene(scene);
		Frames(2);
	}

	public static void Frames(int n)
	{
		// The loop checks Quit before each frame, so a quit seen mid-run stops the rest; n of zero
		// or less runs none.
		for (int i = 0; i < n && !Quit; i++)
		{
			Runtime.Frame();
			if (Application.loadedLevelName != lastScene)
			{
				lastScene = Application.loadedLevelName;
				Out.WriteLine("scene " + lastScene);
			}
			if (Runtime.QuitRequested)
			{
				Quit = true;
				Out.WriteLine("quit");
			}
		}
	}

	public static void Run(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
		{
			return;
		}
		// "slide 2 0.5" gives cmd "slide", rest "2 0.5" and a = ["2", "0.5"], so slider 2, counted
		// from 1, becomes index 1.
		int sp = line.IndexOf(' ');
		string cmd = sp < 0 ? line : line.Substring(0, sp);
		string rest = sp < 0 ? string.Empty : line.Substring(sp + 1).Trim();
		string[] a = rest.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// Commands that end in return skip the two frames that every acting command gets after the
		// switch.
		switch (cmd)
		{
		case "frames": Frames(int.Parse(rest)); return;
		case "gui": PrintGui(); return;
		case "click": Click(rest); break;
		case "type": Check(GUI.StandInType(rest), "no text field"); break;
		case "slide": Check(GUI.StandInSlide(int.Parse(a[0]) - 1, Num(a[1])), "no slider " + a[0]); break;
		case "key": Key(rest); break;
		case "hold": Hold(rest, true); break;
		case "release": Hold(rest, false); break;
		// Every word but the last is the axis name: "axis Mouse X 0.3" sets "Mouse X" to 0.3.
		case "axis": Input.StandInSetAxis(string.Join(" ", a, 0, a.Length - 1), Num(a[a.Length - 1])); break;
		case "mouse": Mouse(rest, a); break;
		case "press": Input.StandInSetMouseButton(a.Length > 0 ? int.Parse(a[0]) : 0, true); break;
		case "up": Input.StandInSetMouseButton(a.Length > 0 ? int.Parse(a[0]) : 0, false); break;
		case "collide": Pair(a, (x, y) => Physics.StandInCollide(x, y, a.Length > 2 ? Num(a[2]) : 10)); break;
		case "trigger": Pair(a, Physics.StandInTrigger); break;
		case "untrigger": Pair(a, (x, y) => Check(Physics.StandInUntrigger(x, y), "contact " + rest)); break;
		case "show": Show(rest); return;
		case "scene": Runtime.LoadScene(rest); break;
		case "quit": Quit = true; Out.WriteLine("quit"); return;
		default: Out.WriteLine("unknown command: " + cmd); return;
		}
		Frames(2);
	}

	static float Num(string s)
	{
		// Invariant culture makes "0.5" parse alike on every machine; text that is not a number
		// throws out of Run.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static void Check(bool ok, string what)
	{
		if (!ok)
		{
			Out.WriteLine("not found: " + what);
		}
	}

	// "click TEXT [N]": the Nth (from 1) control drawn last frame with that text or tooltip.
	static void Click(string rest)
	{
		int n = 1;
		int sp = rest.LastIndexOf(' ');
		// The last word counts as N only when the whole text is not itself a control's text or
		// tooltip: "click Level 2" hits a control called "Level 2" if one exists, else the second
		// "Level".
		if (sp > 0 && int.TryParse(rest.Substring(sp + 1), out n) && !GUI.StandInControls.Exists(r => r.text == rest || r.tooltip == rest))
		{
			rest = rest.Substring(0, sp);
		}
		else
		{
			// A failed TryParse leaves n at 0, so it is set back to 1.
			n = 1;
		}
		Check(GUI.StandInClick(rest, n - 1), "control " + rest);
	}

	// The game's named buttons, which come before key names (Menu is also a key).
	static readonly string[] buttons = { "Jump", "Menu", "Score", "Talk", "lock" };

	static void Key(string name)
	{
		KeyCode k;
		// Names in buttons skip the case-insensitive KeyCode match, so "Menu" goes in as a button
		// press.
		if (Array.IndexOf(buttons, name) < 0 && Enum.TryParse(name, true, out k))
		{
			Input.StandInKeyDown(k);
		}
		else
		{
			Input.StandInButtonDown(name);
		}
	}

	static void Hold(string name, bool held)
	{
		KeyCode k;
		if (Enum.TryParse(name, true, out k) && k >= KeyCode.Mouse0 && k <= KeyCode.Mouse6)
		{
			// Mouse0 to Mouse6 become button numbers: Mouse1 - Mouse0 = 1.
			Input.StandInSetMouseButton(k - KeyCode.Mouse0, held);
		}
		else if (Array.IndexOf(buttons, name) < 0 && Enum.TryParse(name, true, out k))
		{
			Input.StandInSetKey(k, held);
		}
		else
		{
			Input.StandInSetButton(name, held);
		}
	}

	// "mouse X Y" sets the screen point; "mouse PATH" puts the mouse on the object's centre.
	static void Mouse(string rest, string[] a)
	{
		float x, y;
		// Anything but exactly two numbers is read as one path, so names with spaces such as "Main
		// Camera" work.
		if (a.Length == 2 && float.TryParse(a[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
			&& float.TryParse(a[1], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
		{
			Input.StandInSetMousePosition(new Vector3(x, y, 0));
			return;
		}
		GameObject go = Obj(rest);
		if (go == null)
		{
			return;
		}
		// A collider's bounds centre is preferred, since a block's pivot lies on its bottom face.
		Vector3 p = go.collider ? go.collider.bounds.center : go.transform.position;
		Input.StandInSetMousePosition(Camera.main.WorldToScreenPoint(p));
	}

	// The object at that path, or null when there is none (and the player says so).
	public static GameObject Obj(string path)
	{
		GameObject go = GameObject.Find(path);
		Check(go != null, "object " + path);
		return go;
	}

	// Acts on the objects at the first two paths where both are found.
	static void Pair(string[] a, Action<GameObject, GameObject> act)
	{
		// Both paths are looked up first so each missing one is reported; fewer than two words
		// throws.
		GameObject x = Obj(a[0]), y = Obj(a[1]);
		if (x != null && y != null)
		{
			act(x, y);
		}
	}

	static void PrintGui()
	{
		foreach (GuiRecord r in GUI.StandInControls)
		{
			// Each control prints its centre: a rect at x 10 with width 100 prints 60.
			Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "[{0}] {1} \"{2}\"{3} at {4:0},{5:0}",
				r.windowTitle ?? string.Empty, r.kind, Line(r.text), string.IsNullOrEmpty(r.tooltip) ? string.Empty : " (" + Line(r.tooltip) + ")",
				r.rect.x + r.rect.width / 2, r.rect.y + r.rect.height / 2));
		}
	}

	static string Line(string s)
	{
		return s == null ? string.Empty : s.Replace("\n", " / ");
	}

	// "show PATH": the object's children, components and their public fields.
	static void Show(string path)
	{
		GameObject go = Obj(path);
		if (go == null)
		{
			return;
		}
		Out.WriteLine(go.name + (go.activeSelf ? string.Empty : " (inactive)") + " tag " + go.tag + " layer " + go.layer
			+ " at " + go.transform.position);
		foreach (Transform child in go.transform)
		{
			Out.WriteLine("  child " + child.name);
		}
		foreach (Component c in go.GetComponents<Component>())
		{
			Out.WriteLine("  " + c.GetType().Name + (c is Behaviour && !((Behaviour)c).enabled ? " (disabled)" : string.Empty));
			// Only public instance fields are listed; properties are not.
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				Out.WriteLine("    " + f.Name + " = " + Text(f.GetValue(c)));
			}
		}
	}

	static string Text(object v)
	{
		UnityEngine.Object o = v as UnityEngine.Object;
		if (o != null)
		{
			return o.name;
		}
		System.Collections.IEnumerable list = v as System.Collections.IEnumerable;
		if (list != null && !(v is string))
		{
			System.Collections.Generic.List<string> items = new System.Collections.Generic.List<string>();
			foreach (object item in list)
			{
				items.Add(Text(item));
			}
			return "[" + string.Join(", ", items) + "]";
		}
		// A UnityEngine.Object that failed the o != null test above prints as null instead of
		// through ToString.
		return v == null || v is UnityEngine.Object ? "null" : v.ToString();
	}
}
