// Stand-in of the engine's API: Joint, a data holder; nothing drives joints.
namespace UnityEngine
{
	[RequireComponent(typeof(Rigidbody))]
	public class Joint : Component
	{
		public Rigidbody connectedBody;
	}
}
