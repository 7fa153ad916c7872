// Stand-in of the engine's API: Rigidbody. Forces change velocity by ForceMode and mass (over one fixed step for Force
// and Acceleration); nothing integrates positions, turns bodies or finds contacts. position is the transform's.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity;
		public float drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic;
		public Vector3 centerOfMass, inertiaTensor = Vector3.one;
		public Quaternion inertiaTensorRotation = Quaternion.identity;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (isKinematic || mass <= 0)
			{
				return;
			}
			switch (mode)
			{
			case ForceMode.Force: velocity += force * Time.fixedDeltaTime / mass; break;
			case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
			case ForceMode.Impulse: velocity += force / mass; break;
			default: velocity += force; break;
			}
		}

		// Only the push along the force; bodies are not turned.
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
		}

		// Pushes away from the explosion with a force that falls off linearly to nothing at radius (0: no falloff).
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 center = transform.TransformPoint(centerOfMass);
			float dist = (center - explosionPosition).magnitude;
			if (explosionRadius > 0 && dist > explosionRadius)
			{
				return;
			}
			float scale = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			AddForce((center - (explosionPosition - Vector3.up * upwardsModifier)).normalized * explosionForce * scale, mode);
		}
	}
}
