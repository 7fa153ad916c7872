/*
 * Models a robot part that is attached to a point on another part's surface in the editor. In
 * editor mode, Start gives the part a trigger mesh-collider child, which becomes the target for
 * later raycasts. While a part is being created, hovering over this one moves the new part to the
 * hit point, turns it to face along the surface normal and stores that point and normal in the
 * hovered part's local space. Save and Load write and read a tree of nodes for the part: its bind
 * point, normal, joint flag and angle, its GameObj data, and each son in turn.
 */
using UnityEngine;
using BECodeLib;
using ICSharpCode.SharpZipLib.GZip;

public class AttachObj : BasicObj {
	
	protected override void Start () {
		
		if(boolStart)
			return;
		// In the editor, a part with no transform parent that is not a ShoulderObj gets its
		// collider child put on Ignore Raycast, so raycasts pass through it.
		if(CrossScene.Instance().state==CrossScene.State.ManEditor)
		{
			GameObject meshColliderGb=AddMeshCollider();
			
			if(!GetComponent<ShoulderObj>()&&!transform.parent)
			{
				meshColliderGb.layer=LayerMask.NameToLayer("Ignore Raycast");
			}
		}
		
		base.Start();
	}

	void OnMouseEnter()
	{
		if(!enabled || !boolPick)
			return;
		if(creatingObjsManage.creatingObj!=null)
		{
			// This transform is moved along to each new hit point in OnMouseOver.
			focusObjTranfrom=creatingObjsManage.creatingObj.transform;
		}
	}
	
	void OnMouseOver()
	{
		if(!enabled || !boolPick)
			return;
		if(creatingObjsManage.creatingObj==null)
			return;
		
		// GetRaycastObj resolves a hit on a "meshcollider" child to the part that owns it, so the
		// bind target is always a part and never the collider object.
		creatingObjsManage.creatingObj.bindtoObj=GetRaycastObj();
		
		Ray r=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		if(Physics.Raycast(r,out hit))
		{
			focusObjTranfrom.position=hit.point;
			
			creatingObjsManage.creatingObj.ResetRotation(hit.normal);
			
			// The bind point and normal are stored in the hovered part's local space, so they stay
			// correct when that part later moves.
			GetRaycastObj().ChangeBindPosNormal(creatingObjsManage.creatingObj,hit.point,hit.normal);
		}
	}
	
	
	public override void ShowUI (bool b)
	{
		if(GetComponent<ObjUI>())
		GetComponent<ObjUI>().enabled=b;
	}

	
	public override void MouseDown (GameObject obj)
	{
		if(!enabled)
			return;
		// The base attach step, which reparents the part and recounts its mass through AddSon,
		// runs while this object is inactive.
		gameObject.active=false;
		base.MouseDown (obj);
		gameObject.active=true;
	}
	
	void OnMouseDrag()
	{
		if(!enabled || !boolPick)
			return;
		if(mousepickObj!=null)
		{
			mousepickObj.OnDrag();
		}
	}
	
	public override void OnDrag ()
	{
		if(mainUI.state!=MainUI.State.Select)
			return;
		// No drag happens while a part is being created, and a root part (no logical parent) is
		// never dragged.
		if(creatingObjsManage.creatingObj!=null || mousepickObj.parent==null)
			return;
		base.OnDrag ();
	}
	
	GameObject AddMeshCollider()
	{
		// Returns the existing collider child if there is one, so calling this more than once adds
		// only one collider.
		Transform mesh=transform.Find("meshcollider");
		if(mesh)
			return mesh.gameObject;
		
		Vector3 centerOfMass=Vector3.zero;
		Vector3 inertiaTensor=Vector3.zero;
		Quaternion inertiaTensorRotation=Quaternion.identity;
		// Adding a collider under a rigidbody makes Unity recompute its center of mass and
		// inertia, so these are saved here and put back after the collider is added.
		if(collider.attachedRigidbody)
		{
			RecordRigidbodyState(collider.attachedRigidbody,out centerOfMass,out inertiaTensor,out inertiaTensorRotation);
		}
		
		GameObject colliderGb=new GameObject("meshcollider");
		colliderGb.layer=LayerMask.NameToLayer("BodyObj");
		colliderGb.transform.position =transform.position;
		colliderGb.transform.rotation =transform.rotation;
		colliderGb.transform.parent =transform;
		colliderGb.transform.localScale =Vector3.one;
		
		MeshCollider mc=colliderGb.AddComponent<MeshCollider>();
		mc.mesh=transform.GetComponent<MeshFilter>().mesh;
		// As a trigger, the collider catches raycasts and mouse events without adding physical
		// contact.
		mc.isTrigger=true;
		
		transform.gameObject.layer=LayerMask.NameToLayer("Ignore Raycast");
		
		if(collider.attachedRigidbody)
		{
			RecoverRigidbodyState(collider.attachedRigidbody,centerOfMass,inertiaTensor,inertiaTensorRotation);
		}
		
		return colliderGb;
	}
	
	public void RecordRigidbodyState(Rigidbody rigid,out Vector3 centerOfMass,out Vector3 inertiaTensor,out Quaternion inertiaTensorRotation)
	{
		centerOfMass=rigid.centerOfMass;
		inertiaTensor=rigid.inertiaTensor;
		inertiaTensorRotation=rigid.inertiaTensorRotation;
	}
	
	public void RecoverRigidbodyState(Rigidbody rigid,Vector3 centerOfMass,Vector3 inertiaTensor,Quaternion inertiaTensorRotation)
	{
		rigid.centerOfMass=centerOfMass;
		rigid.inertiaTensor=inertiaTensor;
		rigid.inertiaTensorRotation=inertiaTensorRotation;
	}
	
	public static void DisableAll(Transform trans)
	{
		// Only goes down through children that have an AttachObj, so a child without one cuts off
		// its whole subtree.
		for(int i=0;i<trans.childCount;i++)
		{
			Transform son=trans.GetChild(i);
			AttachObj obj=son.GetComponent<AttachObj>();
			if(obj!=null)
			{
				obj.enabled=false;
				DisableAll(son);
			}	
		}
	}
	
	public static void ResetPosition(AttachObj obj)
	{
		// Turns the stored local bind point and normal back into world space with the parent's
		// current matrix, then does the same for every AttachObj son.
		if(obj.parent)
		{
			Vector3 pos=obj.parent.localToWorldMatrix.MultiplyPoint(obj.bindPosInParent);
			Vector3 normal=obj.parent.localToWorldMatrix.MultiplyVector(obj.bindNormalInParent);
			obj.transform.position=pos;
			obj.ResetRotation(normal);		
		}
		
		foreach(BasicObj bobj in obj.sons)
		{
			AttachObj att=bobj as AttachObj;
			if(att)
				ResetPosition(att);
		}
	}
	
	/// <summary>
	/// Reached through the SendMessage in BasicObj.OnDelete, so the animation set on /Body drops
	/// this joint before the object is destroyed.
	/// </summary>
	void OnGameObjectDelete()
	{
		if(GetComponent<Rotator>())
			GameObject.Find("/Body").GetComponent<AnimSet>().NotifyDelJoint(GetComponent<Rotator>());
	}
	
	public override void Save (BECode be)
	{
		
		// Load reads pos, n and joint as children of this "obj" node and then returns to it, so
		// the writes below must keep that nesting.
		be.AddNode<string>("obj",name);
		be.GetLastSon();
	
		be.AddNode<Vector3>("pos",bindPosInParent);
		
		be.AddNode<Vector3>("n",bindNormalInParent);
		
		bool boolJoint=GetComponent<Rotator>()!=null;
		be.AddNode<bool>("joint",boolJoint);
		if(boolJoint)
		{
			bodyState.AddJointToList(GetComponent<Rotator>());
			be.AddNode<Vector3>("jointAngle",GetComponent<Rotator>().angle);
		}
		GetComponent<GameObj>().Save(be);
	
		// The (byte) cast limits the count to 0–255, and Load reads it back as a byte.
		be.AddNode<byte>("sons",(byte)sons.Count);
		
		be.GetLastSon();
		foreach(BasicObj b in sons)
		{
			b.Save(be);
		}
		be.ToParent ("obj");
		be.ToParent();
		
	}
	
	/// <summary>
	/// The reader must be positioned on this part's "obj" node, whose name the caller has already
	/// read and used to create the prefab.
	/// </summary>
	public override void Load (BECode be, Transform uplevel, RobotParts parts)
	{
		be.GetSon("pos");		
		be.Read<Vector3>(out bindPosInParent);
		be.ToParent ("obj");
		
		be.GetSon("n");
		be.Read<Vector3>(out bindNormalInParent);
		be.ToParent ("obj");
		
		be.GetSon("joint");
		bool boolJoint;
		be.Read<bool>(out boolJoint);
		be.ToParent ("obj");
		
		// A null uplevel loads a root part, which keeps its current pose and gets no logical
		// parent.
		if(uplevel!=null)
		{
			Vector3 pos=uplevel.localToWorldMatrix.MultiplyPoint(bindPosInParent);
			Vector3 n=uplevel.localToWorldMatrix.MultiplyVector(bindNormalInParent);
			transform.position=pos;
			ResetRotation(n);
			gameObject.active=false;
			gameObject.layer=LayerMask.NameToLayer("BodyObj");
			parent=uplevel;
			// Joint parts are parented under the body that FindBody returns instead of their
			// logical parent, which stays in the parent field.
			if(!boolJoint)
				transform.parent=uplevel;
			else
				transform.parent=uplevel.GetComponent<GameObj>().FindBody();
				
			uplevel.GetComponent<BasicObj>().AddSon(this);
			gameObject.active=true;			
		}
		
		if(boolJoint && GetComponent<Rigidbody>()==null)
		{
			Rotator rotator=gameObject.AddComponent<Rotator>();
			rotator.Start();
			uplevel.GetComponent<GameObj>().FindBody().GetComponent<AnimSet>().NotifyAddJoint(rotator);
			
            // The "jointAngle" node is optional, and the Rotator keeps its own angle when it is
            // missing.
            if(be.GetSon("jointAngle")!=null)
			{
				Vector3 angle;
				be.Read<Vector3>(out angle);
				be.ToParent ("obj");
				rotator.angle=angle;
			}
		}
		
		GetComponent<GameObj>().Load (be);
		
		// Start is guarded by boolStart, so calling it here after loading does nothing if it has
		// already run.
		Start ();
		be.GetSon("sons");
		byte sonCount;
		be.Read<byte>(out sonCount);
		// Each son node holds a prefab name, and the son loads its own subtree with this transform
		// as its logical parent.
		for(byte i=0;i<sonCount;i++)
		{
			be.GetSon(i);
			string s;
			be.Read<string>(out s);
			GameObject obj=parts.CreatePrefab(s);
			obj.name=s;
			BasicObj ch=obj.GetComponent<BasicObj>();
			ch.Load(be,transform,parts);			
			be.ToParent("sons");
		}
		be.ToParent("obj");
	}
}
