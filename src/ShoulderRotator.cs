using UnityEngine;

//keeps the shoulder upright and turned where the robot looks; it moves freely
public class ShoulderRotator : Rotator {
	
	public override void Start() {
		if(!joint)
			MakeJoint(ConfigurableJointMotion.Free);
	}
	
	public void SetBaseRot(Quaternion rot) {
		baseRot = rot;
		rotation = rotation;
	}
}
