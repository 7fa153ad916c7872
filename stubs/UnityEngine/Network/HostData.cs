// Stand-in of the engine's API (UnityEngine.HostData): one room as the master server lists it.
namespace UnityEngine
{
	public sealed class HostData
	{
		public bool useNat;
		public string gameType;
		public string gameName;
		public int connectedPlayers;
		public int playerLimit;
		public string[] ip;
		public int port;
		public bool passwordProtected;
		public string comment;
		public string guid;
	}
}
