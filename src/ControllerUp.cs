/*
 * On every physics step, one joint turns to face away from the camera in the horizontal plane. A
 * second joint slides between two limits according to the horizontal distance to the camera.
 */
using UnityEngine;

public class ControllerUp : MonoBehaviour {
	public Transform cameraTrans;
	ConfigurableJoint joint;

	public GameObject downJointObj;
	ConfigurableJoint downJoint;
	
	float upLimit = -0.727285F;
	float downLimit = 0.727285F;

	void Start () {
		joint = GetComponent<ConfigurableJoint>();
		downJoint = downJointObj.GetComponent<ConfigurableJoint>();
	}
	
	void FixedUpdate () {
		
		Quaternion quat = Quaternion.identity;
		Vector3 dir = transform.position - cameraTrans.position;
		dir.y = 0;
		quat.SetLookRotation(dir);
		quat.y = -quat.y;
		joint.targetRotation = quat;
		
		float lenXZ = Mathf.Min(dir.magnitude, 10);
		// Distance 1 gives weight 1 and target 0.727285; distance 5.5 gives 0.5 and target 0;
		// distance 10 or more gives -0.727285. Distances under 1 overshoot past downLimit.
		float weight = 1F - (lenXZ-1) / 9F;
		float targetPos = weight * (downLimit - upLimit) + upLimit;
		
		downJoint.targetPosition = new Vector3(0, 0, targetPos);
	}
}
