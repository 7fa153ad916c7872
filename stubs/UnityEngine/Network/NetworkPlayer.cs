// Stand-in of the engine's API (UnityEngine.NetworkPlayer): a peer by index; this process is player "0".
namespace UnityEngine
{
	public struct NetworkPlayer
	{
		int index;

		internal NetworkPlayer(int index) { this.index = index; }

		/// <summary>
		/// Always loopback in this stub, where the engine gives the peer's own address.
		/// </summary>
		public string ipAddress { get { return "127.0.0.1"; } }
		public int port { get { return this == Network.player ? Network.listenPort : 0; } }
		public string guid { get { return index.ToString(); } }

		public static bool operator ==(NetworkPlayer a, NetworkPlayer b) { return a.index == b.index; }
		public static bool operator !=(NetworkPlayer a, NetworkPlayer b) { return a.index != b.index; }
		public override bool Equals(object o) { return o is NetworkPlayer && ((NetworkPlayer)o).index == index; }
		public override int GetHashCode() { return index.GetHashCode(); }
		public override string ToString() { return index.ToString(); }
	}
}
