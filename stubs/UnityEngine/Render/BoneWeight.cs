// Stand-in of the engine's API: BoneWeight, the bone of a skinned vertex.
namespace UnityEngine
{
	public struct BoneWeight
	{
		public int boneIndex0;
		public float weight0;
	}
}
