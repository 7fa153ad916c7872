// Stand-in of the engine's API: GUIUtility, keyboard focus and GUI/screen point conversion.
namespace UnityEngine
{
	public class GUIUtility
	{
		public static int keyboardControl { get { return GUI.keyboard; } set { GUI.keyboard = value; } }

	}
}
