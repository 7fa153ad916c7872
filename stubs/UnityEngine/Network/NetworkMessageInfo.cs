// Stand-in of the engine's API (UnityEngine.NetworkMessageInfo): who sent an RPC, when, through which view.
namespace UnityEngine
{
	public struct NetworkMessageInfo
	{
		NetworkPlayer m_Sender;
		double m_TimeStamp;
		NetworkView m_View;

		internal NetworkMessageInfo(NetworkPlayer sender, double timestamp, NetworkView view) { m_Sender = sender; m_TimeStamp = timestamp; m_View = view; }

		public NetworkPlayer sender { get { return m_Sender; } }
		public double timestamp { get { return m_TimeStamp; } }
		public NetworkView networkView { get { return m_View; } }
	}
}
