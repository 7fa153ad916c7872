// Stand-in of the engine's API: AudioClip, an asset (nothing is heard).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}
}
