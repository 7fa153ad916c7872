// Stand-in of the engine's API: JointDrive, how a joint drive pulls toward its target.
namespace UnityEngine
{
	public struct JointDrive
	{
		public JointDriveMode mode;
		public float positionSpring;
	}
}
