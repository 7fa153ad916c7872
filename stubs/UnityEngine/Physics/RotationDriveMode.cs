// Stand-in of the engine's API: RotationDriveMode, with the engine's values.
namespace UnityEngine
{
	public enum RotationDriveMode
	{
		XYAndZ = 0,
		Slerp = 1
	}
}
