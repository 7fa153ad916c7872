// Stand-in of the engine's API: RaycastHit, what a physics query met.
namespace UnityEngine
{
	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
	}
}
