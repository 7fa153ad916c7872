// Stand-in of the engine's API: ParticleEmitter (legacy particles), a data holder (no particles exist).
namespace UnityEngine
{
	public class ParticleEmitter : Component
	{
		public bool emit = true;
	}
}
