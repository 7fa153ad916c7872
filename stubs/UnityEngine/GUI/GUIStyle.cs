// Stand-in of the engine's API: GUIStyle, a plain data holder; sizes are rough estimates (nothing is drawn).
namespace UnityEngine
{
	public class GUIStyle
	{
		public string name = string.Empty;
		public GUIStyleState normal = new GUIStyleState(), hover = new GUIStyleState(), active = new GUIStyleState(), focused = new GUIStyleState();
		public int fontSize;
		public bool wordWrap;
		public float fixedWidth, fixedHeight;

		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name; normal = other.normal; hover = other.hover; active = other.active; focused = other.focused;
			fontSize = other.fontSize; wordWrap = other.wordWrap; fixedWidth = other.fixedWidth; fixedHeight = other.fixedHeight;
		}

		float CharWidth { get { return fontSize > 0 ? fontSize * 0.6f : 8; } }
		float LineHeight { get { return fontSize > 0 ? fontSize * 1.3f : 18; } }

		public Vector2 CalcSize(GUIContent content)
		{
			int n = content == null || content.text == null ? 0 : content.text.Length;
			return new Vector2(fixedWidth > 0 ? fixedWidth : n * CharWidth + 8, fixedHeight > 0 ? fixedHeight : LineHeight + 4);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0)
			{
				return fixedHeight;
			}
			int n = content == null || content.text == null ? 0 : content.text.Length;
			int lines = wordWrap && width > 8 ? 1 + (int)(n * CharWidth / (width - 8)) : 1;
			return lines * LineHeight + 4;
		}

		public static implicit operator GUIStyle(string name)
		{
			return GUI.skin.FindStyle(name) ?? new GUIStyle { name = name };
		}
	}
}
