// Stand-in of the engine's API: LineRenderer, a data holder of its points (nothing is drawn).
namespace UnityEngine
{
	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public void SetPosition(int index, Vector3 position)
		{
			m_Positions[index] = position;
		}
	}
}
