/*
 * Base movement component for a robot body. Start caches the main camera, the RobotMember and the
 * Shoulder joint. Push and FixedUpdate are empty hooks for subclasses.
 */
using UnityEngine;

public class BodyMove : MonoBehaviour {
	
	public float turnSpeed = 20;
	
	protected Transform cam;
	public RobotMember member;
	protected Rotator shoulderJoint;
	public float pitch;
	
	public float cameraDisMin = 4.0F;
	public float cameraDisMax = 8.0F;
	public float cameraDis = 8.0F;
	public bool boolControl = false;
	
	protected float blurTimer;

	protected virtual void Start() {
		cam = GameObject.Find("/Main Camera").transform;
		member = GetComponent<RobotMember>();
		shoulderJoint = transform.Find("Shoulder").GetComponent<Rotator>();
		
		// Only a player-controlled body turns off camera blur. The camera's RobotUI also follows
		// this member in the man editor.
		if(boolControl) {
			cam.GetComponent<BlurEffect>().enabled = false;
			cam.GetComponent<MotionBlur>().enabled = false;
		}
		if (boolControl || CrossScene.Instance().state == CrossScene.State.ManEditor)
			cam.GetComponent<RobotUI>().member = member;
	}

	public void SetControl(bool active) {
		boolControl = active;
	}
	
	public virtual void Push(Vector3 v) {
	}
	
	protected virtual void FixedUpdate() {
	}
}
