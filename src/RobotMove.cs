/*
 * Drives a robot's shoulder rigidbody on top of BodyMove. Each fixed step sphere-casts downward to
 * set grounded, pushes the body up to hover near floatHeight, applies walk and jump input, and
 * hands a yaw and pitch rotation to the ShoulderRotator. LateUpdate places the camera from rotY,
 * pitch and cameraDis. While "lock" is held, the robot faces the nearest opposing shoulder, and a
 * rigidbody grabbed through SetMouseDragObj is pushed by mouse motion, which costs heat. Damage
 * and Dizzy drop joint springs until their timers expire. Start must run first because it caches
 * the shoulder, joint and layer masks.
 */
using UnityEngine;

public class RobotMove : BodyMove {
	public bool grounded; //脚是否着地
	public Rigidbody mouseDragRigid=null; //當滑鼠點左鍵時，獲取鼠標點到的物體
	public Quaternion mouseDragPlaneRot; //當滑鼠點中的剛體上的碰撞點和法向量，記錄此時tfFake組件的位置和角度
	private Rigidbody shoulderRigid; //人形的肩膀上的剛體組件
	public Transform shoulder; //人形的肩膀組件

	public float rushSpeed=100; //衝刺時的加速度
	public float jumpSpeed=25; //跳躍時的反作用力
	public float gravity=20; //重力
	public float moveSpeed=40; //移動的速度

	public float floatHeight=3; //擇浮陸台的高度
	public float vehicleMaxSpeed=2; //陸用交通工具最大滑動時的阻力
	
	private Material grid; //地板的網格化貼圖
	public float gridMoveSpeed=0.007f; //加速度和滾動網格增加量的比例
	public Transform trans; //Transform組件
	private int layerMask; //碰撞到時會起作用的層
	private int camLayerMask; //碰撞到时会起作用的层
	public float maxDrag=4; //i脚站立時與地面的阻力

	private ShoulderRotator joint;
	private RobotUI robotUI;
	
	private float mouseSpeedLerp=0.5f;
	
	public float mouseLimit=30; //滑鼠拖旋物體時水平或垂直方向上的速度達到mouseLimit則無論滑鼠再快都不會加速
	public float mouseDragForce=160; //拖旋物體時會有的拉力
	public float shoulderTorqueRate=1; //拖拉旋轉時肩膀會如何轉動

	public float dragCostSpeed=0.007f; //滑鼠拖拉物體時滑鼠速度和燃料增加量的比例

	private Transform forcePlane;
	private Transform forceArrow;
	
	enum State {None,Damage,Dizzy}
	private State state = State.None;
	
	public float rotY;
	private float timer;

	private Transform focusEnemy;

	private KeyCode lastPressKey;
	private float lastPressTime;

	/// <summary>
	/// Bounds mouseDragRotY to plus or minus 80 while mY is zero or positive, and to plus or minus
	/// 20, a quarter of it, while mY is negative.
	/// </summary>
	public float dragRotYLimit=80; //1/4的允許的拖旋物體時肩膀Y轴上的偏移上限
	public float dragShoulderRotRate=0.5f; //拖旋物體時根據物體受力變化的方向而作用於肩膀的旋轉比例

	private bool m_boolSimulate =false;

	protected override void Start () {
        base.Start();
		trans = transform;
		shoulder = trans.Find("Shoulder");
		shoulderRigid = shoulder.GetComponent<Rigidbody>();
		forcePlane = CommonPrefabs.Instance().forcePlane;
		if(forcePlane) {
			forceArrow = forcePlane.Find("arrow");
		}
		joint = shoulderRigid.GetComponent<ShoulderRotator>(); //抓取肩膀旋轉器組件
		joint.Start();
		// Inverting the OR of the four bits makes the grounding sphere cast hit every layer except
		// these four; camLayerMask also skips FlyArea for the camera ray.
		layerMask = ~( 1 << LayerMask.NameToLayer("Shoulder") | 1 << LayerMask.NameToLayer("Ignore Raycast") | 1 << LayerMask.NameToLayer("BodyObj") | 1 <<LayerMask.NameToLayer("MeleeObj") );
		camLayerMask = ~( 1 << LayerMask.NameToLayer("FlyArea") | 1 << LayerMask.NameToLayer("Shoulder") | 1 << LayerMask.NameToLayer("Ignore Raycast") | 1 << LayerMask.NameToLayer("BodyObj") | 1 <<LayerMask.NameToLayer("MeleeObj") );
		// grid is only fetched in this scene state, and the simulate branch of FixedUpdate reads
		// it, so simulation depends on ManEditor.
		if(CrossScene.Instance().state==CrossScene.State.ManEditor) {
			grid = GameObject.Find("/Building/Weapon Racks").GetComponent<WeaponRack>().grid.renderer.material;
		}
	}
	
	void LateUpdate () { //視角相關
		// Caps the step at one thirtieth of a second, so a 0.05 s gap gives 0.0333.
		float deltaTime=Mathf.Min(Time.time-timer,0.033333335f);

		if(boolControl) { 
			if(Input.GetButton("lock")) {
				if(focusEnemy) {
					Vector3 vec = focusEnemy.position - shoulder.position;
					vec.y = 0;
					// Vector3.Angle is unsigned, so the sign comes from z: an enemy along +z gives
					// -90, along -z gives 90, and along +x gives 0.
					rotY = -Vector3.Angle(vec,Vector3.right);
					if(vec.z<=0) {
						rotY = -rotY;
					}
				}
			} else {
				float mouseX =  Input.GetAxis ("Mouse X");
				float mouseY =  Input.GetAxis ("Mouse Y");
				rotY +=  deltaTime*mouseX*turnSpeed; 
				pitch +=  deltaTime*mouseY*turnSpeed; 
				pitch = Mathf.Min(pitch, 45);
				pitch = Mathf.Max(pitch, -45);
			}
			// The offset starts cameraDis along -x, is tilted by pitch about z and then turned by
			// rotY about y, so at rotY 0 the camera sits behind a robot walking toward +x.
			Vector3 dis = Quaternion.AngleAxis(pitch, Vector3.forward) * Vector3.left * cameraDis;
			dis = Quaternion.AngleAxis(rotY, Vector3.up) * dis; //根據滑鼠滑動得出攝像機離肩膀位置
			Vector3 standPos = shoulderRigid.position + new Vector3(0,3,0); //站立的位置要比肩膀位置略高一點
			RaycastHit hit;
			// The ray runs from standPos along the whole offset, and on a hit the camera is moved
			// in to the hit distance so it stays on the near side of the obstacle.
			if(Physics.Raycast(standPos,dis,out hit,dis.magnitude,camLayerMask)) { //如果攝像機鏡頭攝像機和肩膀位置看向之間有障礙物，拉近攝像機位置
				dis = dis.normalized * hit.distance;
			}
			cam.transform.position = standPos + dis + RobotUI.Instance().shake; //攝像機放在橫線位置根據抖動量
			cam.transform.LookAt(standPos);
		}
	}
	
	void Update () {
		if(boolControl) {
			// A target is only picked when lock is pressed while grounded, but releasing lock
			// hides the force plane in every case.
			if(grounded && Input.GetButtonDown("lock")) {
				GetNearestEnemy();
				forcePlane.gameObject.SetActiveRecursively(true);
			} else if(Input.GetButtonUp("lock")) {
				forcePlane.gameObject.SetActiveRecursively(false);
			}
		}
	}

	/// <summary>
	/// Picks the opposite team (Blue searches Red, every other team searches Blue) and compares
	/// distances on the horizontal plane only. Members without a shoulder are skipped, and
	/// focusEnemy stays null if no member qualifies.
	/// </summary>
	void GetNearestEnemy() {
		focusEnemy = null;
		System.Collections.Generic.List<RobotMember> members;
		if(member.team==Team.Blue) {                 
			members = RobotList.Instance().GetMembers(Team.Red);
		} else { 
			members = RobotList.Instance().GetMembers(Team.Blue);
		}
		float minDis = float.MaxValue;
		foreach(RobotMember m in members) {
			if(!m.bodyMove.shoulder) continue;
			Vector3 vec = shoulder.position - m.bodyMove.shoulder.position;
			vec.y = 0;
			float dis = vec.magnitude;
			if(dis<minDis) {
				minDis = dis;
				focusEnemy = m.bodyMove.shoulder;
			}
		}
	}
	
	/// <summary>
	/// Turning simulation on records the shoulder position; FixedUpdate then pins x and z back to
	/// it every step and scrolls the grid by the velocity, so the robot seems to move while it
	/// stays in place.
	/// </summary>
	public bool boolSimulate {
		set {
			m_boolSimulate = value;
			if(value) {
				simulateOriPos = shoulderRigid.position;
			}
		}
	}
	
	private Vector3 simulateOriPos;

	private float mX=0,mY=0;
	private Quaternion baseRot;
	/// <summary>
	/// Decays by a factor of 0.95 each fixed step, so 20 becomes 19 and then 18.05.
	/// </summary>
	public float mouseDragRotY =0; //拖拽物體時肩膀沿y轴自動偏移量
	protected override void FixedUpdate () {
		float t = Time.time;
		if(boolControl) {
			if(Input.GetButton("lock")) {
				MouseDragForce();
				if(focusEnemy) {
					Vector3 vec = focusEnemy.position - shoulder.position;
					vec.y = 0;
					rotY = -Vector3.Angle(vec,Vector3.right);
					if(vec.z<=0) {
						rotY = -rotY;
					}
				}
				
			}
			// Scrolling up shortens the distance by 0.4 per axis unit, and the result is clamped
			// to cameraDisMin through cameraDisMax.
			cameraDis += -Input.GetAxis("Mouse ScrollWheel") * 0.4f;
			cameraDis = Mathf.Min(cameraDis,cameraDisMax);
			cameraDis = Mathf.Max(cameraDis,cameraDisMin);
		}
		
		Vector3 origin = shoulderRigid.position;
		RaycastHit hit;
		grounded = Physics.SphereCast(origin,0.5f,Vector3.down,out hit,floatHeight,layerMask);
		if(state==State.None &&grounded) { //在空中的阻力為0
			shoulderRigid.drag = maxDrag;
			// The force grows as the gap shrinks: with default gravity the last factor is 1, so
			// with floatHeight 3 and gravity 20 a gap of 1.5 gives 10 upward, a gap of 0 gives 20,
			// and a gap of 3 gives 0.
			float ratio = (1 - hit.distance/floatHeight)*gravity * Physics.gravity.y / -9.81f;
			shoulderRigid.AddForce(Vector3.up*ratio,ForceMode.Force);
		} else { 
			shoulderRigid.drag = 0;
		}
		
		// Recovery from Damage needs ground contact as well as time, while recovery from Dizzy
		// needs only time; both restore each Rotator spring and angular drag 0.5.
		if(grounded && state==State.Damage && t>=damageTime) {
			state = State.None;
			Rotator[] rs = GetComponentsInChildren<Rotator>();
			foreach(Rotator r in rs) {
				r.SetSpring(r.spring);
			}
			shoulderRigid.angularDrag = 0.5f;
		}
		
		if(state==State.Dizzy && t>dizzyTimer) {
			state = State.None;
			Rotator[] rs = GetComponentsInChildren<Rotator>();
			foreach(Rotator r in rs) {
				r.SetSpring(r.spring);
			}
			shoulderRigid.angularDrag = 0.5f;
		}
		
		if(boolControl) { 
			float x = Input.GetAxis("Horizontal");
			float z = Input.GetAxis("Vertical");
			// Walk's parameters are declared (z, x), so Horizontal lands in z and Vertical lands
			// in x.
			Walk(x,z);
			if(grounded && Input.GetButton("Jump")) {
				Jump();
			}
		}

		baseRot = Quaternion.AngleAxis(-pitch, Vector3.forward) * Quaternion.AngleAxis(-rotY-mouseDragRotY, Vector3.up);  //合成肩膀摆动的旋转角
		joint.SetBaseRot(baseRot); //調用肩膀的旋轉器組件的角度和方向
		// Applied after SetBaseRot, so the decayed offset only takes effect on the next step.
		mouseDragRotY *= 0.95f;
		
		if(m_boolSimulate) {
			Vector3 vec = shoulderRigid.velocity;
			grid.mainTextureOffset += new Vector2(-vec.x,-vec.z) * gridMoveSpeed;
			shoulderRigid.position = new Vector3(simulateOriPos.x,shoulderRigid.position.y,simulateOriPos.z);
		}
		
		if(boolControl) {
			// Dizzy sets both timers, so both blur effects are switched off once their times pass,
			// and only for the controlled robot.
			if(t>=blurTimer) {
				cam.GetComponent<MotionBlur>().enabled = false;
			}
			if(t>=dizzyTimer) {
				cam.GetComponent<BlurEffect>().enabled = false;
			}
		}	
	}
	
	public void SetMouseDragObj(Rigidbody rigid,Vector3 q) { //抓取剛體，並括召上碰撞的點和法向量
		mouseDragRigid = rigid;
		mouseDragPlaneRot = Quaternion.Euler(q);
		// Clears the last mouse values so a new grab starts from rest.
		mX=mY=0;
	}
	
	private void MouseDragForce() { //拖拽和旋轉剛體
		if(mouseDragRigid) {
			// Horizontal mouse motion is scaled to 0.3 of vertical, then both are clamped to plus
			// or minus mouseLimit.
			mX = Input.GetAxis ("Mouse X") * CrossScene.Instance().mouseSpeed * 0.3f;
			mY = Input.GetAxis ("Mouse Y") * CrossScene.Instance().mouseSpeed;
			mX = Mathf.Max(-mouseLimit,Mathf.Min(mouseLimit,mX));
			mY = Mathf.Max(-mouseLimit,Mathf.Min(mouseLimit,mY));
			// Heat accrues even at 100 or above, but force is applied only below 100.
			member.heat += (Mathf.Abs(mX)+Mathf.Abs(mY))*dragCostSpeed; //機器人的耗能為滑鼠左右的量和滑鼠上下的量乘以消耗系數
			if(member.heat<100f) {
				Quaternion q = Quaternion.AngleAxis(rotY+mouseDragRotY, Vector3.up) * Quaternion.AngleAxis(pitch, Vector3.forward) * mouseDragPlaneRot;
				Vector3 dir = (q * new Vector3(mY,0,-mX)); //拖拽剛體的力的方向
				// The factor is capped at 0.1, so every body of mass 0.1 or more gets 160 times
				// 0.1, which is 16 per unit, and a body of mass 0.05 gets 8.
				dir *= mouseDragForce*Mathf.Min(0.1f,mouseDragRigid.mass);//施於體給剛體的力，與剛體質量有關，如果拖拽的剛體為輕，則施於剛體的力會減少
				mouseDragRigid.AddForce(dir,ForceMode.Force);
				// The equal and opposite push on the shoulder acts as a reaction.
				shoulderRigid.AddForce(-dir,ForceMode.Force);
				// The y component of the cross product turns the shoulder's yaw offset toward the
				// way the force swings the body around it.
				Vector3 torque = Vector3.Cross(dir, (mouseDragRigid.position - shoulderRigid.position).normalized);
				mouseDragRotY -= dragShoulderRotRate*torque.y;
				if(mY<0) {
					mouseDragRotY = Mathf.Max(-dragRotYLimit/4,Mathf.Min(dragRotYLimit/4,mouseDragRotY));
					// Pulling back raises impulsePower, capped at 1; mY of -10 at rate 0.05 adds
					// 0.5.
					impulsePower = Mathf.Min(1,impulsePower-mY*pullBackRate);
				} else {
					mouseDragRotY = Mathf.Max(-dragRotYLimit,Mathf.Min(dragRotYLimit,mouseDragRotY));
				}
				forcePlane.position = mouseDragRigid.position;
				forcePlane.rotation = q;
				// Skips the case of zero force, which LookRotation cannot aim.
				if(dir.sqrMagnitude>0) {
					forceArrow.rotation = Quaternion.LookRotation(dir);
				}
				Vector3 s = forceArrow.localScale;
				forceArrow.localScale = new Vector3(s.x,s.y,dir.magnitude);
			}
		}
	}
	
	public void ResetVelocity() {
		shoulderRigid.velocity = Vector3.zero;
		slowTimer=0;
	}
	
	public void Dizzy(float time) { //眩暈調用此法攝像機會藍色變模糊畫面變至textBlur的時間為time
		// A new Dizzy is ignored while already dizzy, so a longer stun cannot extend one in
		// progress.
		if(state==State.Dizzy)
			return;
		state = State.Dizzy;
		dizzyTimer = time+Time.time;
		slowTimer = time+Time.time;
		Rotator[] rs = GetComponentsInChildren<Rotator>();
		foreach(Rotator r in rs) {
			r.SetSpring(0);
		}
		shoulderRigid.angularDrag = 0.05f;
		shoulderRigid.drag = 0;
		if(boolControl) {
			blurTimer = time+Time.time;
			cam.GetComponent<BlurEffect>().enabled = true;
		}
	}
	
	public void Slow(float t) {
		slowTimer = Time.time + t;
	}
	
	public void Damage(float time) {
		if(state==State.Dizzy)
			return;
		state = State.Damage;
		// Taking the maximum keeps a longer stun from being cut short: an end time of 5 stays 5
		// when a new hit would end at 4. slowTimer is simply overwritten.
		damageTime = Mathf.Max(damageTime,time+Time.time);
		slowTimer = time+Time.time;
		Rotator[] rs = GetComponentsInChildren<Rotator>();
		foreach(Rotator r in rs) {
			r.SetSpring(r.spring*0);
		}
		shoulderRigid.angularDrag = 0.05f;
		shoulderRigid.drag = 0;
	}

	public float slowTimer=0;
	private float damageTime;
	protected float dizzyTimer;
	
	
	
	/// <summary>
	/// While slowTimer runs, this value is the walking acceleration itself, not a multiplier of
	/// moveSpeed: 0.1 against 40 by default.
	/// </summary>
	public float slowSpeed=0.1f; //機器人的眩暈時間，惰性狀態(state != slow)下ㄟ持眩量時為0.1倍移動速度
	
	private void TestRush(KeyCode key,float x,float y) { //測試衝刺
		if(Input.GetKeyDown(key)) {
			// A second press of the same key within 0.5 s rushes, then clears the key so a third
			// press starts a new pair.
			if(lastPressKey == key && Time.time-lastPressTime<0.5f) {
				Rush(x,y);
				lastPressKey = KeyCode.None;
			} else {
				lastPressKey = key;
				lastPressTime = Time.time;
			}
		}
	}
	
	public void Walk(float z,float x) {
		// With rotY 0, x of 1 gives world +x and z of 1 gives world -z.
		Vector3 dir = Quaternion.AngleAxis(rotY, Vector3.up) * new Vector3(x,0,-z); //施加的力的方向為機器人面朝的前方
		if(grounded) { //機器人站在地面上
			if(Time.time>slowTimer) { //不是眩暈狀態
				shoulderRigid.AddForce(dir*moveSpeed,ForceMode.Acceleration); //直接施以移動速度力量
			} else { //眩暈狀態下移動力乘以慢的系數
				shoulderRigid.AddForce(dir*slowSpeed,ForceMode.Acceleration);
			}
		} else {
			shoulderRigid.AddForce(dir*3,ForceMode.Acceleration); //機器人在飛行狀態下施以3倍的力量
		}
	}
	
	public void Rush(float x,float z) { //衝刺
		if(!grounded)
			return;
		if(Time.time < slowTimer) { //如果機器人正處於眩暈狀態，則禁止衝刺
			return;
		}
		
		// The two-second timer blocks another rush and holds walking at slowSpeed until it passes.
		slowTimer = 2+Time.time; //結束衝刺時的眩暈時間是2秒
		Vector3 dir = Quaternion.AngleAxis(rotY, Vector3.up) * new Vector3(x,0,-z); //施加的力的方向
		shoulderRigid.AddForce(dir * rushSpeed,ForceMode.Impulse); //施加衝刺的力量
	}
	
	public override void Push(Vector3 v) {
		shoulderRigid.AddForce(v,ForceMode.Impulse);
	}
	
	private float lastJumpTime;
	public void Jump() { //跳躍
		if(!grounded)
			return;
		// Limits jumps to one per second even while the robot stays grounded.
		if (Time.time - lastJumpTime < 1)
						return;
		lastJumpTime = Time.time;
		shoulderRigid.AddForce(Vector3.up * jumpSpeed,ForceMode.Impulse);
	}
	
	public float impulseRate=26; //瞬間力發射的時候瞬間施加在剛體上的力的大小和衝量值比
	
	
	
	/// <summary>
	/// Raised only by pulling back in MouseDragForce, never above 1.
	/// </summary>
	private float impulsePower; //記錄瞬間力的大小
	public float pullBackRate = 0.05f; //拉回瞬間力發射裝置時，拉的距離和瞬間施加在剛體上力的比
	

	public GameObject impulsePrefab;
	public GameObject impulseExplodePrefab;
	
}
