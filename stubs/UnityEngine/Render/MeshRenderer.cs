// Stand-in of the engine's API: MeshRenderer, a data holder.
namespace UnityEngine
{
	public class MeshRenderer : Renderer
	{
	}
}
