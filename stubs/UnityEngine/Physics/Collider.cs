// Stand-in of the engine's API: Collider, the base of the shapes the physics queries test.
namespace UnityEngine
{
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		// The rigidbody on this object or on its nearest parent that has one.
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null)
					{
						return r;
					}
				}
				return null;
			}
		}

		// The world-space box around the shape.
		public virtual Bounds bounds
		{
			get { return new Bounds(transform.position, Vector3.zero); }
		}

		// The mesh of this object's MeshFilter, which a collider added to the object fits.
		internal Mesh StandInOwnMesh()
		{
			MeshFilter mf = gameObject != null ? gameObject.GetComponent<MeshFilter>() : null;
			return mf != null ? mf.sharedMesh : null;
		}

		internal virtual bool StandInCast(Ray ray, float radius, out RaycastHit hit)
		{
			hit = new RaycastHit();
			return false;
		}

		// A box (center, size) in this object's local space, met by a ray, or by a sphere of that radius moved along it
		// (the box grown by the radius); the hit is on the box's surface.
		internal bool StandInCastBox(Vector3 center, Vector3 size, Ray ray, float radius, out RaycastHit hit)
		{
			hit = new RaycastHit();
			Matrix4x4 toLocal = transform.worldToLocalMatrix, toWorld = transform.localToWorldMatrix;
			Vector3 o = toLocal.MultiplyPoint3x4(ray.origin), d = toLocal.MultiplyVector(ray.direction);
			Vector3 s = transform.lossyScale;
			Vector3 grow = new Vector3(radius / Mathf.Max(Mathf.Abs(s.x), 1e-6f), radius / Mathf.Max(Mathf.Abs(s.y), 1e-6f), radius / Mathf.Max(Mathf.Abs(s.z), 1e-6f));
			Vector3 min = center - size * 0.5f - grow, max = center + size * 0.5f + grow;
			float tEnter = float.NegativeInfinity, tExit = float.PositiveInfinity;
			int axis = -1;
			for (int i = 0; i < 3; i++)
			{
				if (Mathf.Abs(d[i]) < 1e-12f)
				{
					if (o[i] < min[i] || o[i] > max[i])
					{
						return false;
					}
					continue;
				}
				float t1 = (min[i] - o[i]) / d[i], t2 = (max[i] - o[i]) / d[i];
				if (t1 > t2)
				{
					float t = t1;
					t1 = t2;
					t2 = t;
				}
				if (t1 > tEnter)
				{
					tEnter = t1;
					axis = i;
				}
				tExit = Mathf.Min(tExit, t2);
			}
			if (axis < 0 || tEnter < 0 || tEnter > tExit)
			{
				return false;
			}
			Vector3 n = Vector3.zero;
			n[axis] = d[axis] > 0 ? -1 : 1;
			Vector3 local = o + d * tEnter;
			local -= Vector3.Scale(n, grow);
			hit.normal = toWorld.MultiplyVector(n).normalized;
			hit.point = toWorld.MultiplyPoint3x4(local);
			hit.distance = tEnter;
			hit.collider = this;
			return true;
		}

		// The world box around a box in this object's local space.
		internal Bounds StandInBoxBounds(Vector3 center, Vector3 size)
		{
			return StandInWorldBox(transform, center, size);
		}

		// The world box around a box in t's local space.
		internal static Bounds StandInWorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Matrix4x4 m = t.localToWorldMatrix;
			Bounds b = new Bounds(m.MultiplyPoint3x4(center), Vector3.zero);
			for (int i = 0; i < 8; i++)
			{
				b.Encapsulate(m.MultiplyPoint3x4(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
			}
			return b;
		}
	}
}
