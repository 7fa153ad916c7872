// Stand-in of the engine's API: TrailRenderer, a data holder (nothing is drawn).
namespace UnityEngine
{
	public sealed class TrailRenderer : Renderer
	{
	}
}
