using UnityEngine;

public class Rotator : MonoBehaviour {
	public int index;
	public float spring = 1000;
	protected ConfigurableJoint joint;
	protected Quaternion baseRot = Quaternion.identity;
	Vector3 m_angle;
	Quaternion m_rotation = Quaternion.identity;
	MeleeObj[] melees = new MeleeObj[0];
	
	//the pose of the joint, in degrees
	public Vector3 angle {
		get { return m_angle; }
		set {
			m_angle = value;
			rotation = Quaternion.Euler(value);
		}
	}
	
	public Quaternion rotation {
		get { return m_rotation; }
		set {
			m_rotation = value;
			foreach(MeleeObj m in melees)
				m.SetCanDamage();
			if(joint)
				joint.targetRotation = baseRot * value;
		}
	}
	
	//a joint turns around its bind point on the parent part and moves with it
	public virtual void Start() {
		if(joint)
			return;
		if(!rigidbody)
			gameObject.AddComponent<Rigidbody>();
		transform.parent = GetComponent<GameObj>().FindBody();
		MakeJoint(ConfigurableJointMotion.Locked);
		Reset();
	}
	
	protected void MakeJoint(ConfigurableJointMotion move) {
		joint = gameObject.AddComponent<ConfigurableJoint>();
		joint.xMotion = joint.yMotion = joint.zMotion = move;
		joint.rotationDriveMode = RotationDriveMode.Slerp;
		DisFreeze();
		SetSpring(spring);
		rotation = m_rotation;
	}
	
	//the melee parts this joint swings can damage while it turns
	void OnFindJointAffactMelees() {
		melees = GetComponentsInChildren<MeleeObj>();
	}
	
	public void SetSpring(float s) {
		JointDrive drive = joint.slerpDrive;
		drive.mode = JointDriveMode.Position;
		drive.positionSpring = s;
		joint.slerpDrive = drive;
	}
	
	//binds the joint again where the part now sits
	public void Reset() {
		ResetRigidBody(GetComponent<BasicObj>().parent.collider.attachedRigidbody);
	}
	
	public void ResetRigidBody(Rigidbody rigid) {
		joint.connectedBody = rigid;
	}
	
	public void Freeze() {
		joint.angularXMotion = joint.angularYMotion = joint.angularZMotion = ConfigurableJointMotion.Locked;
	}
	
	public void DisFreeze() {
		joint.angularXMotion = joint.angularYMotion = joint.angularZMotion = ConfigurableJointMotion.Free;
	}
}
