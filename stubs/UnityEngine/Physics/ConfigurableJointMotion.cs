// Stand-in of the engine's API: ConfigurableJointMotion, with the engine's values.
namespace UnityEngine
{
	public enum ConfigurableJointMotion
	{
		Locked = 0,
		Limited = 1,
		Free = 2
	}
}
