// Stand-in of the engine's API: Debug (the console is standard output; drawing is a no-op).
using System;

namespace UnityEngine
{
	public static class Debug
	{
		static string Text(object message) { return message == null ? "Null" : message.ToString(); }

		public static void Log(object message) { Console.WriteLine(Text(message)); }
		public static void LogError(object message) { Console.WriteLine("Error: " + Text(message)); }

		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}
}
