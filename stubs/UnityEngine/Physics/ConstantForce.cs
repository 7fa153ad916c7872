// Stand-in of the engine's API: ConstantForce, a data holder; nothing applies it.
namespace UnityEngine
{
	public class ConstantForce : Behaviour
	{
	}
}
