// The player's scenes: the objects each scene's code finds by name, with their inspector data, built in code
// with blank placeholder art (a cube mesh, blank textures). No game logic lives here.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class Scenes
{
	public static void Build(string name)
	{
		string[] layers = { "BodyObj", "Shoulder", "MeleeObj", "FlyArea", "StoneBlock" };
		for (int i = 0; i < layers.Length; i++)
		{
			// Layers 8 to 12 are named on every Build, before any scene object is made.
			Runtime.Layers[8 + i] = layers[i];
		}
		switch (name)
		{
		case "mainmenu": Off(Camera(typeof(MainMenu), typeof(RenameDlg), typeof(AreaDlg)), typeof(RenameDlg), typeof(AreaDlg)); break;
		case "RobotType": Camera(typeof(RobotTypeUI)); break;
		case "ManEditor": ManEditor(); break;
		case "NetLevelEditor": LevelEditor(typeof(NetEditorUI)); break;
		case "LevelEditor": LevelEditor(typeof(LevelEditorUI)); break;
		case "RobotSelect": RobotSelect(); break;
		case "LevelSelect": LevelSelect(); break;
		case "NetGame": NetGame(); break;
		case "Hall": Off(Camera(typeof(HallUI), typeof(RoomInforUI)), typeof(RoomInforUI)); break;
		case "MeshImporter": Off(Camera(typeof(MeshImporterUI), typeof(FileDlg)), typeof(FileDlg)); Icons(); break;
		// A name with no case here throws instead of building an empty scene.
		default: throw new ArgumentException("no scene " + name);
		}
	}

	// ---- building blocks ----
	public static GameObject Make(string name, Transform parent, params Type[] comps)
	{
		GameObject go = new GameObject(name);
		// The null check uses the engine's object truth test; a parented object starts at its
		// parent's origin with no turn.
		if (parent)
		{
			go.transform.parent = parent;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
		}
		foreach (Type t in comps)
		{
			go.AddComponent(t);
		}
		return go;
	}

	// A blank cube: mesh, renderer and box collider.
	public static GameObject Box(string name, Transform parent, Vector3 localPos, Vector3 scale, params Type[] comps)
	{
		GameObject go = Visual(name, parent, localPos, scale);
		// The collider goes on before comps, so it exists by the time each of them is added.
		go.AddComponent<BoxCollider>();
		foreach (Type t in comps)
		{
			go.AddComponent(t);
		}
		return go;
	}

	// A blank mesh with no collider (overlays, gizmos that are only seen).
	public static GameObject Visual(string name, Transform parent, Vector3 localPos, Vector3 scale, params Type[] comps)
	{
		GameObject go = Make(name, parent);
		go.transform.localPosition = localPos;
		go.transform.localScale = scale;
		// All these objects share the one cached cube mesh, but each gets its own Material.
		go.AddComponent<MeshFilter>().sharedMesh = CubeMesh();
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		foreach (Type t in comps)
		{
			go.AddComponent(t);
		}
		return go;
	}

	static Mesh cube;
	public static Mesh CubeMesh()
	{
		if (cube)
		{
			return cube;
		}
		List<Vector3> v = new List<Vector3>();
		List<Vector2> uv = new List<Vector2>();
		List<Vector4> tan = new List<Vector4>();
		List<int> tri = new List<int>();
		Vector3[] dirs = { Vector3.right, Vector3.left, Vector3.up, Vector3.down, Vector3.forward, Vector3.back };
		foreach (Vector3 n in dirs)
		{
			// For the right face a = up and b = right x up = forward, so the corners (n ± a ± b) *
			// 0.5 reach ±0.5 on every axis.
			Vector3 a = n.y != 0 ? Vector3.forward : Vector3.up;
			Vector3 b = Vector3.Cross(n, a);
			int s = v.Count;
			v.Add((n - a - b) * 0.5f); v.Add((n + a - b) * 0.5f); v.Add((n + a + b) * 0.5f); v.Add((n - a + b) * 0.5f);
			uv.Add(new Vector2(0, 0)); uv.Add(new Vector2(0, 1)); uv.Add(new Vector2(1, 1)); uv.Add(new Vector2(1, 0));
			for (int i = 0; i < 4; i++)
			{
				tan.Add(new Vector4(b.x, b.y, b.z, -1));
			}
			// Two triangles per face: 6 faces give 24 vertices and 36 indices.
			tri.AddRange(new int[] { s, s + 1, s + 2, s, s + 2, s + 3 });
		}
		cube = new Mesh();
		cube.name = "Cube";
		cube.vertices = v.ToArray();
		cube.uv = uv.ToArray();
		cube.triangles = tri.ToArray();
		cube.tangents = tan.ToArray();
		cube.RecalculateNormals();
		cube.RecalculateBounds();
		return cube;
	}

	public static Texture2D Tex()
	{
		return new Texture2D(4, 4);
	}

	public static GUISkin Skin()
	{
		return ScriptableObject.CreateInstance<GUISkin>();
	}

	// Disables the listed components (dialogs that start hidden).
	public static GameObject Off(GameObject go, params Type[] comps)
	{
		// Each type must be on go and be a Behaviour, or the cast or the null result throws.
		foreach (Type t in comps)
		{
			((Behaviour)go.GetComponent(t)).enabled = false;
		}
		return go;
	}

	// "Main Camera", tagged MainCamera, with the scene's scripts; skins and textures are blank.
	public static GameObject Camera(params Type[] comps)
	{
		GameObject go = Make("Main Camera", null, typeof(Camera));
		// The MainCamera tag is what Camera.main looks for, as Commands.Mouse uses it.
		go.tag = "MainCamera";
		foreach (Type t in comps)
		{
			Fill(go.AddComponent(t));
		}
		return go;
	}

	// Gives a component's null GUISkin and Texture2D fields a blank one, as the scene's inspector data does.
	public static Component Fill(Component c)
	{
		// GetFields() yields public fields, static ones included; only those still null and typed
		// exactly GUISkin or Texture2D get a blank value.
		foreach (System.Reflection.FieldInfo f in c.GetType().GetFields())
		{
			if (f.GetValue(c) != null)
			{
				continue;
			}
			if (f.FieldType == typeof(GUISkin))
			{
				f.SetValue(c, Skin());
			}
			else if (f.FieldType == typeof(Texture2D))
			{
				f.SetValue(c, Tex());
			}
		}
		return c;
	}

	static void Icons()
	{
		GameObject go = Make("Icons", null, typeof(Icons));
		// Twelve blank textures, icon0 to icon11, go into the Icons component's icons list, which
		// must already exist.
		for (int i = 0; i < 12; i++)
		{
			Texture2D t = Tex();
			t.name = "icon" + i;
			go.GetComponent<Icons>().icons.Add(t);
		}
	}

	static void EditorCam(GameObject cam, float distance)
	{
		EditorCamera ec = cam.GetComponent<EditorCamera>();
		// Zoom ranges from 2 to 60; callers start it at 60 for levels and 10 for the robot editor.
		ec.minDistance = 2;
		ec.maxDistance = 60;
		ec.distance = distance;
		ec.speed = 5;
	}
}
