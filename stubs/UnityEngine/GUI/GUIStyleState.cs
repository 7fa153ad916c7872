// Stand-in of the engine's API: GUIStyleState, a style's look in one state (data only).
namespace UnityEngine
{
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}
}
