// Stand-in of the engine's API: Rigidbody. Forces change velocity by ForceMode and mass (over one fixed step for Force
// and Acceleration); nothing integrates positions or finds contacts. position and rotation are the transform's.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public float mass = 1;
		public Vector3 velocity, angularVelocity;
		public float drag, angularDrag = 0.05f;
		public bool useGravity = true, isKinematic, freezeRotation, detectCollisions = true;
		public RigidbodyConstraints constraints;
		public Vector3 centerOfMass, inertiaTensor = Vector3.one;
		public Quaternion inertiaTensorRotation = Quaternion.identity;
		bool sleeping;

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		public Vector3 worldCenterOfMass
		{
			get { return transform.TransformPoint(centerOfMass); }
		}

		public void MovePosition(Vector3 position) { transform.position = position; }
		public void MoveRotation(Quaternion rot) { transform.rotation = rot; }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }

		// The change of velocity a force or torque of that mode gives over one fixed step (per unit of mass or inertia).
		static Vector3 Change(Vector3 f, ForceMode mode, Vector3 inertia)
		{
			float dt = Time.fixedDeltaTime;
			switch (mode)
			{
			case ForceMode.Force: return Divide(f, inertia) * dt;
			case ForceMode.Acceleration: return f * dt;
			case ForceMode.Impulse: return Divide(f, inertia);
			default: return f;
			}
		}

		static Vector3 Divide(Vector3 f, Vector3 by)
		{
			return new Vector3(by.x != 0 ? f.x / by.x : 0, by.y != 0 ? f.y / by.y : 0, by.z != 0 ? f.z / by.z : 0);
		}

		public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic)
			{
				sleeping = false;
				velocity += Change(force, mode, Vector3.one * mass);
			}
		}

		public void AddRelativeForce(Vector3 force, ForceMode mode = ForceMode.Force) { AddForce(transform.TransformDirection(force), mode); }

		public void AddTorque(Vector3 torque, ForceMode mode = ForceMode.Force)
		{
			if (!isKinematic && !freezeRotation)
			{
				sleeping = false;
				angularVelocity += Change(torque, mode, inertiaTensor);
			}
		}

		public void AddRelativeTorque(Vector3 torque, ForceMode mode = ForceMode.Force) { AddTorque(transform.TransformDirection(torque), mode); }

		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode = ForceMode.Force)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		// Pushes away from the explosion with a force that falls off linearly to nothing at radius (0: no falloff).
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier = 0, ForceMode mode = ForceMode.Force)
		{
			Vector3 from = explosionPosition - Vector3.up * upwardsModifier;
			Vector3 d = worldCenterOfMass - from;
			float dist = (worldCenterOfMass - explosionPosition).magnitude;
			if (explosionRadius > 0 && dist > explosionRadius)
			{
				return;
			}
			float scale = explosionRadius > 0 ? 1 - dist / explosionRadius : 1;
			AddForceAtPosition(d.normalized * explosionForce * scale, worldCenterOfMass, mode);
		}
	}
}
