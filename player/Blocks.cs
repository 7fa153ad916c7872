// The level scenes, the game plane and the block prefabs.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class Scenes
{
	static void LevelEditor(Type ui)
	{
	}

	static void LevelSelect()
	{
	}

	public static GameObject PlanePrefab()
	{
		return null;
	}
}
