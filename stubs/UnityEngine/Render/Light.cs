// Stand-in of the engine's API: Light, a data holder (nothing is lit).
namespace UnityEngine
{
	public sealed class Light : Behaviour
	{
		public Color color = Color.white;
		public float range = 10;
	}
}
