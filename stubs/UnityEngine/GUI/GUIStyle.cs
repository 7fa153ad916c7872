// Stand-in of the engine's API: GUIStyle, the look of a control (nothing is drawn, so it holds nothing).
namespace UnityEngine
{
	public class GUIStyle
	{
	}
}
