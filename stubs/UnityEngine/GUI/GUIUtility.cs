// Stand-in of the engine's API: GUIUtility, keyboard focus and GUI/screen point conversion.
namespace UnityEngine
{
	public class GUIUtility
	{
		public static int hotControl;
		public static int keyboardControl { get { return GUI.keyboard; } set { GUI.keyboard = value; } }

		public static Vector2 GUIToScreenPoint(Vector2 guiPoint) { return GUI.ToScreen(guiPoint); }
		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint) { return GUI.ToLocal(screenPoint); }
	}
}
