// Stand-in of the engine's API: the legacy networking enums, with the engine's values.
namespace UnityEngine
{
	public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }

	public enum NetworkPeerType { Disconnected = 0, Server = 1, Client = 2, Connecting = 3 }

	public enum NetworkDisconnection { LostConnection = 20, Disconnected = 19 }

	public enum MasterServerEvent
	{
		RegistrationFailedGameName = 0, RegistrationFailedGameType = 1, RegistrationFailedNoServer = 2,
		RegistrationSucceeded = 3, HostListReceived = 4
	}

	public enum NetworkConnectionError
	{
		InternalDirectConnectFailed = -5, EmptyConnectTarget = -4, IncorrectParameters = -3,
		CreateSocketOrThreadFailure = -2, AlreadyConnectedToAnotherServer = -1, NoError = 0,
		ConnectionFailed = 15, AlreadyConnectedToServer = 16, TooManyConnectedPlayers = 18,
		RSAPublicKeyMismatch = 21, ConnectionBanned = 22, InvalidPassword = 23,
		NATTargetNotConnected = 69, NATTargetConnectionLost = 71, NATPunchthroughFailed = 73
	}
}
