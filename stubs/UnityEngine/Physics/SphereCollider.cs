// Stand-in of the engine's API: SphereCollider. Added to an object with a mesh, the sphere fits the mesh's bounds.
namespace UnityEngine
{
	public class SphereCollider : Collider
	{
		public Vector3 center { get; set; }
		public float radius { get; set; }

		public SphereCollider()
		{
			Mesh m = StandInOwnMesh();
			center = m != null ? m.bounds.center : Vector3.zero;
			radius = m != null ? Mathf.Max(m.bounds.extents.x, m.bounds.extents.y, m.bounds.extents.z) : 0.5f;
		}

		float WorldRadius()
		{
			Vector3 s = transform.lossyScale;
			return radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
		}

		public override Bounds bounds
		{
			get { return new Bounds(transform.TransformPoint(center), Vector3.one * WorldRadius() * 2); }
		}

		internal override bool StandInCast(Ray ray, float castRadius, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Vector3 c = transform.TransformPoint(center);
			float r = WorldRadius(), rr = r + castRadius;
			Vector3 oc = ray.origin - c;
			float b = Vector3.Dot(oc, ray.direction), q = oc.sqrMagnitude - rr * rr;
			if (q < 0 || b > 0 || b * b - q < 0)
			{
				return false;
			}
			float t = -b - Mathf.Sqrt(b * b - q);
			Vector3 n = (ray.GetPoint(t) - c).normalized;
			hit.distance = t;
			hit.normal = n;
			hit.point = c + n * r;
			hit.collider = this;
			return true;
		}
	}
}
