// Test helper: runs the player's commands in a fresh game folder and returns what it printed.
using System;
using System.IO;
using System.Reflection;
using UnityEngine.StandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Host
{
	public static StringWriter Out;
	public static string Folder;

	// A new game folder (robots/, levels/, settings) and a first start at the scene.
	public static void Start(string scene)
	{
		Folder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(Folder);
		Restart(scene);
	}

	// The next start in the same folder: the game's singletons and the stand-in's peer begin anew.
	public static void Restart(string scene)
	{
		Directory.SetCurrentDirectory(Folder);
		Runtime.RunFolder = Folder;
		foreach (Type t in typeof(CrossScene).Assembly.GetTypes())
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public))
			{
				if (f.FieldType == t && !typeof(UnityEngine.Object).IsAssignableFrom(t) && !f.IsLiteral && !f.IsInitOnly)
				{
					f.SetValue(null, null);
				}
			}
		}
		UnityEngine.Network.Disconnect();
		UnityEngine.Input.StandInSetMousePosition(UnityEngine.Vector3.zero);
		UnityEngine.Input.StandInSetMouseButton(0, false);
		Runtime.Exceptions.Clear();
		Out = new StringWriter();
		Commands.Start(scene, Out);
	}

	// Runs the commands; fails on any exception the game threw.
	public static string Do(params string[] lines)
	{
		int from = Out.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			Commands.Run(line);
		}
		Assert.Empty(Runtime.Exceptions);
		return Out.ToString().Substring(from);
	}

	public static string Gui()
	{
		return Do("gui");
	}
}
