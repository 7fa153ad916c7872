// Stand-in of the engine's API (UnityEngine.MasterServer): the room list lives in this process.
// The room this process registers stays listed until UnregisterHost or the next RegisterHost.
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class MasterServer
	{
		static HostData registered;
		static HostData[] received = new HostData[0];
		static int lastGuid;

		public static bool dedicatedServer;

		public static void RegisterHost(string gameTypeName, string gameName, string comment)
		{
			if (!Network.isServer)
			{
				Debug.LogError("It's not possible to register a host until it is running.");
				Runtime.Defer(() => Network.Broadcast("OnMasterServerEvent", MasterServerEvent.RegistrationFailedNoServer));
				return;
			}
			HostData h = new HostData();
			h.gameType = gameTypeName; h.gameName = gameName; h.comment = comment;
			h.connectedPlayers = dedicatedServer ? 0 : 1;
			h.playerLimit = Network.maxConnections + (dedicatedServer ? 0 : 1);
			h.ip = new string[] { "127.0.0.1" }; h.port = Network.listenPort; h.useNat = Network.useNat;
			h.passwordProtected = !string.IsNullOrEmpty(Network.incomingPassword);
			h.guid = (++lastGuid).ToString();
			registered = h;
			Runtime.Defer(() => Network.Broadcast("OnMasterServerEvent", MasterServerEvent.RegistrationSucceeded));
		}

		public static void UnregisterHost() { registered = null; }

		// The list arrives at the next frame, announced with HostListReceived.
		public static void RequestHostList(string gameTypeName)
		{
			Runtime.Defer(() =>
			{
				received = registered != null && registered.gameType == gameTypeName ? new HostData[] { registered } : new HostData[0];
				Network.Broadcast("OnMasterServerEvent", MasterServerEvent.HostListReceived);
			});
		}

		public static HostData[] PollHostList() { return received; }
		public static void ClearHostList() { received = new HostData[0]; }
	}
}
