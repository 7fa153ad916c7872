// Stand-in of the engine's API: Collision, what OnCollisionEnter receives; made by Physics.StandInCollide.
namespace UnityEngine
{
	public class Collision
	{
		public Vector3 relativeVelocity;
		public Collider collider;
		public Rigidbody rigidbody;
		public GameObject gameObject;
		public ContactPoint[] contacts;

		/// <summary>
		/// Always one contact point, where the engine gives every contact it found.
		/// </summary>
		internal static Collision StandInMake(Collider self, Collider other, GameObject otherObject, Vector3 relativeVelocity, Vector3 point)
		{
			Collision c = new Collision();
			c.relativeVelocity = relativeVelocity;
			c.collider = other;
			c.rigidbody = other != null ? other.attachedRigidbody : null;
			c.gameObject = otherObject;
			ContactPoint p = new ContactPoint();
			p.point = point;
			p.thisCollider = self;
			p.otherCollider = other;
			c.contacts = new ContactPoint[] { p };
			return c;
		}
	}
}
