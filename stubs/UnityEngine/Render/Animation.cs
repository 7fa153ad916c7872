// Stand-in of the engine's API: Animation. A played clip runs once from its start to its length, advanced each frame by
// the runtime, sending each of its events (SendMessage of the function name to this object) when its time is passed;
// then it stops. Nothing is moved.
using System;
using System.Collections.Generic;
using UnityEngine.StandIn;

namespace UnityEngine
{
	public sealed class Animation : Behaviour, IEngineTick, ICloneFixup
	{
		List<string> m_Names = new List<string>();
		List<AnimationClip> m_Clips = new List<AnimationClip>();
		int m_Playing = -1;
		float m_Time, m_Done;

		// The default clip, which Play() plays.
		public AnimationClip clip { get; set; }

		public void AddClip(AnimationClip clip, string newName)
		{
			int i = m_Names.IndexOf(newName);
			if (i >= 0)
			{
				m_Clips[i] = clip;
				return;
			}
			m_Names.Add(newName);
			m_Clips.Add(clip);
		}

		public AnimationClip GetClip(string name)
		{
			int i = m_Names.IndexOf(name);
			return i >= 0 ? m_Clips[i] : null;
		}

		public bool isPlaying
		{
			get { return m_Playing >= 0; }
		}

		public bool Play()
		{
			if (clip == null)
			{
				return false;
			}
			if (GetClip(clip.name) == null)
			{
				AddClip(clip, clip.name);
			}
			return Play(clip.name);
		}

		// Stops the others; a clip already playing goes on without rewinding, as the engine's Play does.
		public bool Play(string animation)
		{
			int i = m_Names.IndexOf(animation);
			if (i < 0)
			{
				return false;
			}
			if (m_Playing != i)
			{
				m_Playing = i;
				m_Time = 0;
				m_Done = -1;
			}
			return true;
		}

		public void Stop()
		{
			m_Playing = -1;
			m_Time = 0;
		}

		// A copy has the same clips, none playing.
		void ICloneFixup.AfterClone(Component original, Func<Object, Object> remap)
		{
			m_Names = new List<string>(((Animation)original).m_Names);
			m_Clips = new List<AnimationClip>(((Animation)original).m_Clips);
		}

		// Events with a time in (m_Done, m_Time] are sent; one at the clip's end is sent before the clip stops.
		void IEngineTick.EngineTick(float dt)
		{
			if (m_Playing < 0)
			{
				return;
			}
			int playing = m_Playing;
			AnimationClip clip = m_Clips[playing];
			float length = clip != null ? clip.length : 0;
			m_Time = Mathf.Min(m_Time + dt, length);
			float from = m_Done, to = m_Time;
			m_Done = to;
			bool ended = to >= length;
			if (clip != null)
			{
				foreach (AnimationEvent e in clip.m_Events.ToArray())
				{
					if (e.time > from && e.time <= to)
					{
						SendMessage(e.functionName, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
			if (ended && m_Playing == playing && m_Done == to)
			{
				Stop();
			}
		}
	}
}
