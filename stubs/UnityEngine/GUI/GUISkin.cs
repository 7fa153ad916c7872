// Stand-in of the engine's API: GUISkin, an asset holding the styles of the controls (data only).
namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle { name = "box" }, button = new GUIStyle { name = "button" }, toggle = new GUIStyle { name = "toggle" };
		public GUIStyle label = new GUIStyle { name = "label" }, textField = new GUIStyle { name = "textfield" }, textArea = new GUIStyle { name = "textarea" };
		public GUIStyle window = new GUIStyle { name = "window" }, horizontalSlider = new GUIStyle { name = "horizontalslider" };
		public GUIStyle[] customStyles = new GUIStyle[0];

		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new GUIStyle[] { box, button, toggle, label, textField, textArea, window, horizontalSlider })
			{
				if (string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
				{
					return s;
				}
			}
			foreach (GUIStyle s in customStyles)
			{
				if (s != null && string.Equals(s.name, styleName, System.StringComparison.OrdinalIgnoreCase))
				{
					return s;
				}
			}
			return null;
		}
	}
}
