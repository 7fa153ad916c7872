/*
 * Base component for robot parts. It finds the robot's body (the nearest ancestor tagged Body, or
 * the scene-root object named Body in the editor state) and caches the body's RobotMember,
 * RobotMove and enabled NetworkView. OnCollisionEnter picks which of two colliding parts acts and
 * sends the hit to the OnCollide or OnSameKindCollide hooks that subclasses override. Heat and
 * Cool move a temperature that FixedUpdate decays toward zero. Crossing freezePoint freezes or
 * thaws the part, by RPC when online. BreakFromParent detaches the part and can cut its mesh.
 */
using UnityEngine;
using BECodeLib;

public class GameObj : MonoBehaviour
{
	/// <summary>
	/// Start replaces this with the body's NetworkView when that view is enabled. The RPCs in these
	/// classes are sent through it.
	/// </summary>
	public NetworkView net; //将在所有机器人的物品上赋值，作为组件添加的物体在网络化时要注意不要忘记赋值
	public GameObjType objtype; //物品的种类
	//所属的机器人
	protected RobotMove bodyMove; //移动
	protected RobotMember member; //管理
	/// <summary>
	/// Passed as the first argument of the RPCs sent from these classes to identify this part.
	/// </summary>
	public int partIndex; //所有GameObj将在RobotMember中注册，分配一个index
	//简化
	protected bool boolStart;
	public Transform trans;
	//骨骼
	public int boneIndex;
	//碰撞到的物体
	public GameObj otherc;
	public GameObj thisc;

	/// <summary>
	/// Cache for FindBody.
	/// </summary>
	Transform m_body;

	//冷冻
	bool boolFreeze;
	/// <summary>
	/// Heat and Cool keep this within -100 to 100.
	/// </summary>
	protected float temprature;
	/// <summary>
	/// Cool freezes the part below this value, and FixedUpdate thaws it once the value rises back
	/// above.
	/// </summary>
	float freezePoint = -80;
	/// <summary>
	/// Shell made by Freeze and destroyed by DisFreeze.
	/// </summary>
	GameObject coldObj;

	protected virtual void Awake()
	{
		trans = transform;
	}

	//在FindBody()之前进行初始化
	public virtual void Start()
	{
		if(boolStart)
			return;

		// In the editor the body is looked up by path instead of through parents, and net is left
		// unchanged.
		if(CrossScene.Instance().state == CrossScene.State.ManEditor)
		{
			if(GameObject.Find("/Body"))
			{
				bodyMove = GameObject.Find("/Body").GetComponent<RobotMove>();
				member = GameObject.Find("/Body").GetComponent<RobotMember>();
			}
		}
		else
		{
			// If no body is found, member and bodyMove stay null.
			Transform body = FindBody();
			if(body)
			{
				member = body.GetComponent<RobotMember>();
				bodyMove = body.GetComponent<RobotMove>();
				if(body.networkView.enabled)
					net = body.networkView;
			}
		}

		boolStart = true;
	}

	//碰撞时攻击其它物体，此方法将重载
	protected virtual void OnCollisionEnter(Collision collisionInfo)
	{
		if(!enabled)
			return;

		// Only the first contact is used. The hit is ignored unless the other collider carries a
		// GameObj.
		GameObj other = collisionInfo.contacts[0].otherCollider.GetComponent<GameObj>();
		if(!other)
			return;
		otherc = other;

		// The event can arrive for a child collider of this rigidbody, so the acting part is read
		// from thisCollider instead of being assumed to be this.
		GameObj obj = collisionInfo.contacts[0].thisCollider.GetComponent<GameObj>();
		thisc = obj;
		if(!obj) return;

		// Each part of the pair can receive this event, so only one side acts. For equal types,
		// the part with the larger instance ID acts. Otherwise the part with the larger objtype
		// acts.
		if(obj.objtype == other.objtype && obj.GetInstanceID() > other.GetInstanceID())	//同种类
		{
			obj.OnSameKindCollide(other);
		}
		else if(obj.objtype > other.objtype)	//碰撞者与碰撞别人
			obj.OnCollide(collisionInfo, other);
	}

	//碰撞到otherObj返回true
	public virtual bool OnCollide(Collision collisionInfo, GameObj other)
	{
		// Overrides return true when the hit took effect.
		return false;
	}

	public virtual void OnSameKindCollide(GameObj other)
	{
	}

	//寻找机器人的躯干部分中的RobotMember脚本
	public virtual Transform FindBody()
	{
		if(m_body)
			return m_body;

		m_body = transform.parent;
		if(m_body)
		{
			// Climbs parents until one is tagged Body. A null result is not cached, so the next
			// call searches again.
			while(m_body.tag != "Body")
			{
				m_body = m_body.parent;
				if(!m_body)
					break;
			}
		}

		return m_body;
	}

	//附属于robotmember的Awake之后Start之前
	public virtual void Save(BECode be)
	{
		// Uses the member set in Start. Load looks the body up itself.
		member.AddGameObj(this);
	}
	
	public virtual void Load(BECode be)
	{
		member = FindBody().GetComponent<RobotMember>();
		member.AddGameObj(this);
	}
	
	/// <summary>
	/// A part held by a Rotator loses the Rotator and its ConfigurableJoint and falls under
	/// gravity, and the body's AnimSet is told first. Any other part is moved under the body and
	/// given a Rigidbody if it has none.
	/// </summary>
	public virtual void BreakFromParent()
	{
		Transform body = FindBody();
		if(GetComponent<Rotator>())
		{
			if(body.GetComponent<AnimSet>())
				body.GetComponent<AnimSet>().NotifyDelJoint(GetComponent<Rotator>());
			Destroy(GetComponent<Rotator>());
			Destroy(GetComponent<ConfigurableJoint>());
			collider.attachedRigidbody.useGravity = true;
		}
		else
		{
			transform.parent = body;
			if(!GetComponent<Rigidbody>())
				gameObject.AddComponent<Rigidbody>();
		}
	}

	/// <summary>
	/// Detaches the part as the other overload does. It then fits a BoxCollider to the mesh and
	/// asks MeshCutter to split the mesh using n and pos.
	/// </summary>
	public virtual void BreakFromParent(Vector3 pos, Vector3 n)
	{
		Transform body = FindBody();
		if(GetComponent<Rotator>())
		{
			if(body.GetComponent<AnimSet>())
				body.GetComponent<AnimSet>().NotifyDelJoint(GetComponent<Rotator>());
			Destroy(GetComponent<Rotator>());
			Destroy(GetComponent<ConfigurableJoint>());
			collider.attachedRigidbody.useGravity = true;
		}
		else
		{
			transform.parent = body;
			if(!GetComponent<Rigidbody>())
				gameObject.AddComponent<Rigidbody>();
		}

		BoxCollider cd = GetComponent<BoxCollider>();
		if(cd)
		{
			// The mesh bounds and the BoxCollider share the part's local space, so they can be
			// copied directly.
			Bounds bound = GetComponent<MeshFilter>().mesh.bounds;
			cd.center = bound.center;
			cd.size = bound.size;
		}
		else
		{
			Destroy(GetComponent<Collider>());
			gameObject.AddComponent<BoxCollider>();
		}

		GameObject other;
		//切割
		if(MeshCutter.Cut(gameObject, n, pos, out other))
		{
			// The cut-off piece joins the body with its own collider and rigidbody.
			other.transform.parent = FindBody();
			other.AddComponent<BoxCollider>();
			other.AddComponent<Rigidbody>();
			SkinnedMeshRenderer sr = FindBody().GetComponent<SkinnedMeshRenderer>();
			if(sr)
			{
				// Unity's bones property returns a copy, so the edited array is assigned back.
				// Clearing the slot at boneIndex leaves the skinned mesh no longer following this
				// part.
				Transform[] bones = sr.bones;
				bones[boneIndex] = null;
				sr.bones = bones;
			}
		}
	}

	protected virtual void FixedUpdate()
	{
		// Decays toward zero each physics step. Starting from -90, it takes about 236 steps to
		// rise above -80.
		temprature *= 0.9995f;
		if(temprature > freezePoint && boolFreeze)
		{
			// Online, only the controlling machine reacts, by sending RPCDisFreeze to all peers
			// instead of thawing locally.
			if(CrossScene.Instance().boolOnline)
			{
				if(bodyMove.boolControl)
					net.RPC("RPCDisFreeze", RPCMode.All, partIndex);
			}
			else
				DisFreeze();
		}
	}

	public void DisFreeze()
	{
		boolFreeze = false;
		Destroy(coldObj);
		Rotator rotator = GetComponent<Rotator>();
		if(rotator)
		{
			rotator.DisFreeze();
		}
	}

	//加热的方法
	public virtual void Heat(float r)
	{
		temprature += r;
		// Heat does not thaw the part; FixedUpdate does.
		temprature = Mathf.Min(temprature, 100);
	}

	public virtual void Cool(float r)
	{
		temprature -= r;
		temprature = Mathf.Max(temprature, -100);
		// The !boolFreeze check keeps a frozen part from freezing again. Online, the freeze is
		// requested from all peers by RPC.
		if(temprature < freezePoint && !boolFreeze)
		{
			if(CrossScene.Instance().boolOnline)
				net.RPC("RPCFreeze", RPCMode.All, partIndex);
			else
				Freeze();
		}
	}

	public void Freeze()
	{
		boolFreeze = true;
		// The cold shell is spawned at the part's pose. It is parented so it moves with the part
		// and given the same mesh so it matches the part's shape.
		coldObj = (GameObject)Instantiate(CommonPrefabs.Instance().bodyCold, transform.position, transform.rotation);
		coldObj.transform.parent = transform;
		coldObj.GetComponent<MeshFilter>().mesh = GetComponent<MeshFilter>().mesh;
		Rotator rotator = GetComponent<Rotator>();
		if(rotator)
		{
			rotator.Freeze();
		}
	}
}
