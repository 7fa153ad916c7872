// Stand-in of the engine's API (UnityEngine.Network, legacy networking): this process is the only peer.
// InitializeServer makes it the server; Connect reaches no one and ends in OnFailedToConnect.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public static class Network
	{
		static NetworkPeerType m_PeerType = NetworkPeerType.Disconnected;
		internal static int listenPort;
		internal static bool useNat;

		public static NetworkPeerType peerType { get { return m_PeerType; } }
		public static bool isServer { get { return m_PeerType == NetworkPeerType.Server; } }
		public static bool isClient { get { return m_PeerType == NetworkPeerType.Client; } }
		public static NetworkPlayer player { get { return new NetworkPlayer(0); } }
		public static NetworkPlayer[] connections { get { return new NetworkPlayer[0]; } }
		public static int maxConnections { get; set; }
		public static string incomingPassword = "";
		public static double time { get { return Time.time; } }

		public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
		{
			maxConnections = connections;
			Network.listenPort = listenPort;
			Network.useNat = useNat;
			m_PeerType = NetworkPeerType.Server;
			Runtime.Defer(() => Broadcast("OnServerInitialized", null));
			return NetworkConnectionError.NoError;
		}


		public static NetworkConnectionError Connect(string[] IPs, int remotePort)
		{
			m_PeerType = NetworkPeerType.Connecting;
			Runtime.Defer(() =>
			{
				if (m_PeerType == NetworkPeerType.Connecting) m_PeerType = NetworkPeerType.Disconnected;
				Broadcast("OnFailedToConnect", NetworkConnectionError.ConnectionFailed);
			});
			return NetworkConnectionError.NoError;
		}

		public static void Disconnect()
		{
			bool wasConnected = isServer || isClient;
			m_PeerType = NetworkPeerType.Disconnected;
			if (wasConnected) Broadcast("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
		}

		public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
		{
			if (!isServer && !isClient)
			{
				Debug.LogError("Failed Network.Instantiate because we are not connected.");
				return null;
			}
			Object copy = Object.Instantiate(prefab, position, rotation);
			GameObject go = copy is GameObject ? (GameObject)copy : copy is Component ? ((Component)copy).gameObject : null;
			if (go != null)
				foreach (NetworkView v in go.GetComponentsInChildren<NetworkView>(true))
				{
					v.viewID = NetworkViewID.Next(true);
					v.group = group;
				}
			return copy;
		}


		// Destroys what that player made with Network.Instantiate.
		public static void DestroyPlayerObjects(NetworkPlayer p)
		{
			foreach (NetworkView v in Object.FindObjectsOfType(typeof(NetworkView)))
				if (v.viewID.isAllocated && v.owner == p) Object.Destroy(v.gameObject);
		}

		// Nothing is buffered for later peers: none can join.
		public static void RemoveRPCs(NetworkPlayer p, int group) { }
		public static void RemoveRPCs(NetworkViewID viewID) { }

		public static int GetLastPing(NetworkPlayer p) { return p == player ? 0 : -1; }
		public static bool HavePublicAddress() { return false; }

		// Sends a network message to every active GameObject of the scene, as the engine does.
		internal static void Broadcast(string message, object arg)
		{
			foreach (GameObject go in new List<GameObject>(Runtime.SceneObjects))
			{
				if (go == null || !go.activeInHierarchy) continue;
				if (arg == null) go.SendMessage(message, SendMessageOptions.DontRequireReceiver);
				else go.SendMessage(message, arg, SendMessageOptions.DontRequireReceiver);
			}
		}

		// Prints and records an exception the way the engine reports script errors.
		internal static void Report(Exception e) { Engine.Report(e); }
	}
}
