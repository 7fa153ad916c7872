// Stand-in of the engine's API: ConfigurableJoint, a data holder; nothing drives joints.
namespace UnityEngine
{
	public class ConfigurableJoint : Joint
	{
		public ConfigurableJointMotion xMotion = ConfigurableJointMotion.Free, yMotion = ConfigurableJointMotion.Free, zMotion = ConfigurableJointMotion.Free;
		public ConfigurableJointMotion angularXMotion = ConfigurableJointMotion.Free, angularYMotion = ConfigurableJointMotion.Free, angularZMotion = ConfigurableJointMotion.Free;
		public Vector3 targetPosition;
		public Quaternion targetRotation = Quaternion.identity;
		public RotationDriveMode rotationDriveMode;
		/// <summary>
		/// Unlike the engine, where Slerp mode makes this drive turn the body toward
		/// targetRotation, nothing here reads it.
		/// </summary>
		public JointDrive slerpDrive = new JointDrive { mode = JointDriveMode.Position };
	}
}
