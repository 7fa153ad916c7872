// Stand-in of the engine's API: Application (LoadLevel is carried out at the end of the frame).
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static string dataPath { get { return Runtime.RunFolder + "/Data"; } }

		public static void LoadLevel(string name) { Engine.pendingLevel = name; }

		public static void Quit() { Runtime.QuitRequested = true; }
	}
}
