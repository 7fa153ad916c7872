// Stand-in of the engine's player loop: scenes, prefabs and frames, driven by the player program.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine.StandIn
{
	public static class Runtime
	{
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;
		public static List<Exception> Exceptions = new List<Exception>();
		public static int FrameCount;
		public static string[] Layers = new string[32];

		static string runFolder;
		public static string RunFolder
		{
			get { return runFolder ?? (runFolder = Directory.GetCurrentDirectory()); }
			set { runFolder = value; }
		}

		static Runtime()
		{
			Layers[0] = "Default";
			Layers[1] = "TransparentFX";
			Layers[2] = "Ignore Raycast";
			Layers[4] = "Water";
		}

		public static IEnumerable<GameObject> SceneObjects { get { return Engine.scene.FindAll(g => !g.dying); } }

		// Destroys the scene, has the player build the named one, then wakes it.
		public static void LoadScene(string name)
		{
			foreach (GameObject go in Engine.scene.ToArray())
			{
				if ((object)go.transform.m_parent == null)
				{
					Engine.DestroyNow(go);
				}
			}
			Application.loadedLevelName = name;
			Engine.building++;
			try
			{
				SceneBuilder(name);
			}
			finally
			{
				Engine.building--;
			}
			foreach (Component c in Engine.components.ToArray())
			{
				Engine.Wake(c);
			}
		}

		// The hierarchy leaves the scene and stays an asset until it is instantiated.
		public static GameObject MakePrefab(GameObject go)
		{
			foreach (Transform t in Engine.Tree(go.transform))
			{
				t.gameObject.isAsset = true;
				Engine.scene.Remove(t.gameObject);
				t.gameObject.comps.ForEach(c => Engine.components.Remove(c));
			}
			return go;
		}

		public static void Defer(Action a) { Engine.deferred.Add(a); }

		public static void Frame()
		{
			FrameCount++;
			Time.now = FrameCount * Time.fixedDeltaTime;
			Action[] deferred = Engine.deferred.ToArray();
			Engine.deferred.Clear();
			foreach (Action a in deferred)
			{
				Guard(a);
			}
			Each(mb => Engine.Start(mb));
			Each(mb => Callback(mb, "FixedUpdate"));
			Guard(Physics.StandInStep);
			Engine.RunCoroutines(true);
			Each(mb => Engine.Start(mb));
			Guard(Physics.StandInMouseEvents);
			Each(mb => Callback(mb, "Update"));
			Engine.RunCoroutines(false);
			foreach (Component c in Engine.components.ToArray())
			{
				IEngineTick tick = c as IEngineTick;
				Behaviour b = c as Behaviour;
				if (tick != null && !c.destroyed && c.gameObject.InScene && (b == null || b.enabled))
				{
					Guard(() => tick.EngineTick(Time.deltaTime));
				}
			}
			Each(mb => Callback(mb, "LateUpdate"));
			Engine.DestroyDue();
			Guard(() => GUI.StandInRunPasses(() => Each(mb => Callback(mb, "OnGUI"))));
			Guard(Input.StandInEndFrame);
			Engine.DestroyDue();
			if (Engine.pendingLevel != null)
			{
				string level = Engine.pendingLevel;
				Engine.pendingLevel = null;
				LoadScene(level);
			}
		}

		// Every enabled MonoBehaviour of an active object, in order of creation.
		static void Each(Action<MonoBehaviour> a)
		{
			foreach (Component c in Engine.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null && mb.enabled && Engine.Alive(mb))
				{
					a(mb);
				}
			}
		}

		static void Callback(MonoBehaviour mb, string name)
		{
			if (Engine.Method(mb.GetType(), name, 0) != null)
			{
				Engine.Start(mb);
				if (mb.enabled && Engine.Alive(mb))
				{
					Engine.Call(mb, name, null);
				}
			}
		}

		static void Guard(Action a)
		{
			try
			{
				a();
			}
			catch (Exception e)
			{
				Engine.Report(e);
			}
		}
	}

	// Stub components that need a deeper copy of their own data on Instantiate.
	public interface ICloneFixup
	{
		void AfterClone(Component original, Func<Object, Object> remap);
	}

	// Stub components that advance every frame (after Update, before LateUpdate).
	public interface IEngineTick
	{
		void EngineTick(float dt);
	}
}
