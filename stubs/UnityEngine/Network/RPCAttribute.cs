// Stand-in of the engine's API: marks a method that NetworkView.RPC may call.
using System;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false)]
	public sealed class RPCAttribute : Attribute
	{
	}
}
