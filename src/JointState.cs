/*
 * Snapshot of one joint's Euler angle, copied from a Rotator.
 */
using UnityEngine;

public class JointState : ScriptableObject {
	public Vector3 angle;
	public void Initial(Rotator j){
		angle=j.angle;
	}
}
