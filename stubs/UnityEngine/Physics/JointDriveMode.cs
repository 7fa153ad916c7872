// Stand-in of the engine's API: JointDriveMode, with the engine's values.
namespace UnityEngine
{
	public enum JointDriveMode
	{
		None = 0,
		Position = 1,
		Velocity = 2,
		PositionAndVelocity = 3
	}
}
