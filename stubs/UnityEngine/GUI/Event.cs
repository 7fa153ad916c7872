// Stand-in of the engine's API: Event, the GUI event of the current OnGUI pass (null outside the passes).
namespace UnityEngine
{
	public sealed class Event
	{
		public static Event current { get; set; }

		public EventType type;
		public int button;
		public int clickCount;
		public KeyCode keyCode;
		public char character;
		public Vector2 delta;
		public bool shift, control, alt;
		internal Vector2 screen;        // mouse position in screen pixels, top-left origin
		internal object standInClick;   // the queued click this pass carries

		// In the coordinates of the GUI.matrix, window, group or scroll view the code is in, as the engine gives it.
		public Vector2 mousePosition { get { return GUI.ToLocal(screen); } set { screen = GUI.ToScreen(value); } }

		public void Use()
		{
			type = EventType.Used;
		}
	}
}
