// Stand-in of the engine (its own part, not in the engine's API): one control drawn in the last frame's Repaint pass.
namespace UnityEngine
{
	public class GuiRecord
	{
		public int window;
		public string windowTitle;
		public string kind;
		public string text;
		public string tooltip;
		public Rect rect;
	}
}
