// Stand-in of the engine's API: ContactPoint, one point of a Collision.
namespace UnityEngine
{
	public struct ContactPoint
	{
		public Vector3 point;
		public Collider thisCollider, otherCollider;
	}
}
