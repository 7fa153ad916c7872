// Stand-in of the engine's API: LayerMask (layer names come from Runtime.Layers).
using System;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public struct LayerMask
	{
		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static int NameToLayer(string layerName) { return Array.IndexOf(Runtime.Layers, layerName); }
	}
}
