// Stand-in of the engine's API: AnimationClip, an asset with a length and its events (it moves nothing). The player
// gives it its length, which the engine reads from the clip's curves.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		internal readonly List<AnimationEvent> m_Events = new List<AnimationEvent>();

		// Keeps a copy of the event, in order of time.
		public void AddEvent(AnimationEvent evt)
		{
			AnimationEvent copy = new AnimationEvent { time = evt.time, functionName = evt.functionName };
			int i = m_Events.FindLastIndex(e => e.time <= copy.time);
			m_Events.Insert(i + 1, copy);
		}
	}
}
