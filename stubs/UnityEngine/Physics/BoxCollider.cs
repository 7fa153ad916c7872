// Stand-in of the engine's API: BoxCollider. Added to an object with a mesh, the box fits the mesh's bounds, as the
// engine sizes it.
namespace UnityEngine
{
	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; }

		public BoxCollider()
		{
			Mesh m = StandInOwnMesh();
			center = m != null ? m.bounds.center : Vector3.zero;
			size = m != null ? m.bounds.size : Vector3.one;
		}

		public override Bounds bounds
		{
			get { return StandInBoxBounds(center, size); }
		}

		internal override bool StandInCast(Ray ray, float radius, out RaycastHit hit)
		{
			return StandInCastBox(center, size, ray, radius, out hit);
		}
	}
}
