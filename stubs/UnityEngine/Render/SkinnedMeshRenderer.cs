// Stand-in of the engine's API: SkinnedMeshRenderer, a data holder (nothing is skinned or drawn).
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public SkinQuality quality;
		public bool updateWhenOffscreen, skinNormals = true;
	}
}
