// Stand-in of the engine's API: MeshCollider. Queries test the mesh's bounds box. Added to an object with a mesh, it
// takes that mesh, as the engine does.
namespace UnityEngine
{
	public class MeshCollider : Collider
	{
		public Mesh sharedMesh { get; set; }

		public MeshCollider()
		{
			sharedMesh = StandInOwnMesh();
		}

		// The old name of sharedMesh.
		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}

		public override Bounds bounds
		{
			get { return sharedMesh != null ? StandInBoxBounds(sharedMesh.bounds.center, sharedMesh.bounds.size) : base.bounds; }
		}

		internal override bool StandInCast(Ray ray, float radius, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return sharedMesh != null && StandInCastBox(sharedMesh.bounds.center, sharedMesh.bounds.size, ray, radius, out hit);
		}
	}
}
