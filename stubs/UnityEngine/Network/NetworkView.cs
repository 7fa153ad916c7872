// Stand-in of the engine's API (UnityEngine.NetworkView): RPCs run at once in this process (one peer).
using System;
using System.Reflection;

namespace UnityEngine
{
	public sealed class NetworkView : Behaviour
	{
		public Component observed;
		public int group;
		NetworkViewID m_ViewID = NetworkViewID.Next(false);

		public NetworkViewID viewID { get { return m_ViewID; } set { m_ViewID = value; } }
		public bool isMine { get { return m_ViewID.isMine; } }
		public NetworkPlayer owner { get { return m_ViewID.owner; } }

		public static NetworkView Find(NetworkViewID viewID)
		{
			foreach (NetworkView v in Object.FindObjectsOfType(typeof(NetworkView)))
				if (v.m_ViewID == viewID) return v;
			return null;
		}

		// Others and OthersBuffered reach nobody: no other peer exists.
		public void RPC(string name, RPCMode mode, params object[] args)
		{
			if (!CanSend()) return;
			// On a client, Server mode also reaches nobody, where the engine would send the call
			// to the server.
			if (mode == RPCMode.All || mode == RPCMode.AllBuffered || (mode == RPCMode.Server && Network.isServer))
				Call(name, args);
		}

		/// <summary>
		/// Only a target that is this process runs the call; any other player gets nothing, where
		/// the engine would send it over the network.
		/// </summary>
		public void RPC(string name, NetworkPlayer target, params object[] args)
		{
			if (CanSend() && target == Network.player) Call(name, args);
		}

		static bool CanSend()
		{
			if (Network.isServer || Network.isClient) return true;
			Debug.LogError("Can't send RPC function since no connection was started.");
			return false;
		}

		// Calls the [RPC] method of that name on every MonoBehaviour of this view's GameObject.
		void Call(string name, object[] args)
		{
			if (args == null) args = new object[0];
			bool found = false;
			foreach (MonoBehaviour mb in gameObject.GetComponents<MonoBehaviour>())
			{
				MethodInfo m = FindRPC(mb.GetType(), name, args.Length);
				if (m == null) continue;
				found = true;
				object[] a = args;
				if (m.GetParameters().Length == args.Length + 1)
				{
					a = new object[args.Length + 1];
					args.CopyTo(a, 0);
					a[args.Length] = new NetworkMessageInfo(Network.player, Network.time, this);
				}
				try { m.Invoke(mb, a); }
				catch (Exception e) { Network.Report(e); }
			}
			if (!found)
				Debug.LogError("RPC call failed because the function '" + name + "' does not exist in any script attached to'" + gameObject.name + "'");
		}

		static MethodInfo FindRPC(Type t, string name, int argc)
		{
			for (; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || !Attribute.IsDefined(m, typeof(RPCAttribute), true)) continue;
					ParameterInfo[] p = m.GetParameters();
					if (p.Length == argc || (p.Length == argc + 1 && p[argc].ParameterType == typeof(NetworkMessageInfo))) return m;
				}
			return null;
		}
	}
}
