// Stand-in of the engine's API: GUISkin, an asset holding the styles of the controls (data only).
namespace UnityEngine
{
	public class GUISkin : ScriptableObject
	{
		public GUIStyle button = new GUIStyle();
	}
}
