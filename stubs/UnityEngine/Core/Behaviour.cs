// Stand-in of the engine's API: Behaviour (a component that can be enabled; MonoBehaviours get OnEnable/OnDisable).
using UnityEngine.StandIn;

namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled != value)
				{
					m_enabled = value;
					Engine.Wake(this);
				}
			}
		}
	}
}
