// Stand-in of the engine's API (UnityEngine.NetworkViewID): a view's id and the player that owns it.
namespace UnityEngine
{
	public struct NetworkViewID
	{
		static int lastID;
		int id;
		bool allocated;
		NetworkPlayer m_Owner;

		// A scene id for a view that comes alive, or an allocated id (Network.Instantiate, AllocateViewID).
		internal static NetworkViewID Next(bool allocated)
		{
			NetworkViewID v = new NetworkViewID();
			v.id = ++lastID; v.allocated = allocated; v.m_Owner = Network.player;
			return v;
		}

		public bool isMine { get { return id != 0 && m_Owner == Network.player; } }
		public NetworkPlayer owner { get { return m_Owner; } }
		internal bool isAllocated { get { return allocated; } }

		public static bool operator ==(NetworkViewID a, NetworkViewID b) { return a.id == b.id; }
		public static bool operator !=(NetworkViewID a, NetworkViewID b) { return a.id != b.id; }
		public override bool Equals(object o) { return o is NetworkViewID && ((NetworkViewID)o).id == id; }
		public override int GetHashCode() { return id; }
		public override string ToString() { return id == 0 ? "Unassigned" : (allocated ? "AllocatedID: " : "SceneID: ") + id; }
	}
}
