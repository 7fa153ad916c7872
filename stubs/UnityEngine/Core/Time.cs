// Stand-in of the engine's API: Time (every frame is one fixed step of 0.02 s).
namespace UnityEngine
{
	public static class Time
	{
		internal static float now;

		public static float time { get { return now; } }
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
	}
}
