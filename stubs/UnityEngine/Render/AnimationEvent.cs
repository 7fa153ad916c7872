// Stand-in of the engine's API: AnimationEvent, a message sent to the animated object when its clip passes time.
namespace UnityEngine
{
	public sealed class AnimationEvent
	{
		public float time;
		public string functionName = "";
	}
}
