// Stand-in of the engine's API: Texture, an asset with a size (nothing is drawn).
namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public int width
		{
			get { return m_Width; }
		}

		public int height
		{
			get { return m_Height; }
		}
	}
}
