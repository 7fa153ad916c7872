// Stand-in of the engine's API: AudioSource; nothing is heard, so nothing is ever playing.
namespace UnityEngine
{
	public sealed class AudioSource : Behaviour
	{
		public bool isPlaying
		{
			get { return false; }
		}

		public void Play()
		{
		}

		public void PlayOneShot(AudioClip clip)
		{
		}
	}
}
