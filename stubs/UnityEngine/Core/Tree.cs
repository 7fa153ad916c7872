// Stand-in of the engine's API: Tree (a terrain tree component; no scene here has one).
namespace UnityEngine
{
	public sealed class Tree : Component
	{
	}
}
