/*
 * Forms the base of a tree of robot parts. Each part stores its logical parent, its sons, and a
 * bind point and normal in the parent's local space. Mouse handlers share the static mousepickObj
 * and mouseDownPos. On press, a part is detached and its colliders are made invisible to raycasts.
 * Dragging then slides it over the parent's collider, and on release it is reattached. Adding,
 * dragging or deleting parts changes the parent tree, the robot's total mass and the editor's
 * point budget. Focus passes through BodyState so that only one part shows its UI at a time.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class BasicObj : MonoBehaviour {
	
	/// <summary>
	/// The logical parent. It can differ from transform.parent, which is null during a drag and is
	/// the /Body object for joint parts.
	/// </summary>
	public Transform parent;	
	public List<BasicObj> sons;
	public Vector3 bindPosInParent;
	public Vector3 bindNormalInParent;
	
	
	protected BodyState bodyState;
	public static BasicObj mousepickObj;
	protected CreateManage creatingObjsManage;
	protected Transform focusObjTranfrom;
	/// <summary>
	/// This cost is taken from MainUI.points in Start and given back in OnDelete.
	/// </summary>
	public int points;
	public bool boolPick=true;
	protected bool boolStart;
	public BasicObj bindtoObj;
	protected MainUI mainUI;
	static Vector3 mouseDownPos;
	/// <summary>
	/// A drag starts only after the cursor moves this many pixels, on either axis, from where the
	/// button was pressed.
	/// </summary>
	float dragDelta=20;
	bool boolDragMove;
	public float selfMass;
	

	
	protected virtual void Start () {
		// Runs once per instance, since Load and StartRecuisive call Start explicitly as well as
		// Unity.
		if(boolStart)
			return;
		boolStart=true;
		
		if(GameObject.Find("/Body"))
			bodyState=GameObject.Find("/Body").GetComponent<BodyState>();
		creatingObjsManage=GameObject.Find("/CreatingObjs").GetComponent<CreateManage>();
		
		if(CrossScene.Instance().state==CrossScene.State.ManEditor)
		{
			mainUI=GameObject.Find("/Main Camera").GetComponent<MainUI>();
			mainUI.points-=points;
		}
		
		if(GetComponent<ShoulderObj>())
		{
			
			selfMass=rigidbody.mass;
		}
	}
	
	public void Awake()
	{
		sons=new List<BasicObj>();
	}
	
	void OnMouseDown()
	{
		if(!enabled)
			return;
		if(!boolPick)
			return;
		mousepickObj=GetRaycastObj();
		if(creatingObjsManage.creatingObj==null)
		{
			mousepickObj.OnFocus();
			if(mainUI.state==MainUI.State.Select)
			{
				if(mousepickObj.parent==null)
					return;
				// The picked part is detached, and its colliders go to Ignore Raycast, so that
				// drag raycasts hit the parent's surface and not the part itself.
				mousepickObj.transform.parent=null;
				ChangeLayerState(mousepickObj.transform,true);
				
				mouseDownPos=Input.mousePosition;
				mousepickObj.boolDragMove=false;
			}
		}
	}
	
	void OnMouseUp()
	{
		if(!enabled)
			return;
		if(!boolPick)
			return;
		if(mousepickObj==null || creatingObjsManage.creatingObj!=null )
		{
			return;
		}
		
		if(mousepickObj.parent==null)
		{
			return;
		}
			
		
		Rotator r=mousepickObj.GetComponent<Rotator>();
		if(r==null)
		{
			// Non-joint parts go back under their logical parent, and joint parts go back under
			// /Body.
			mousepickObj.transform.parent=mousepickObj.parent;
		}
		else
		{
			mousepickObj.transform.parent=GameObject.Find("/Body").transform;
		}
		
		ChangeLayerState(mousepickObj.transform,false);
	}
	
	public void ChangeBindPosNormal(BasicObj focusObj,Vector3 pos,Vector3 normal)
	{
		focusObj.bindPosInParent=transform.worldToLocalMatrix.MultiplyPoint(pos);
		// MultiplyVector ignores translation, so the normal is only rotated and scaled into local
		// space.
		focusObj.bindNormalInParent=transform.worldToLocalMatrix.MultiplyVector(normal.normalized);
	}
	
	public void ResetRotation(Vector3 axis)
	{
				
		// The up hint changes to world up when the axis points along world right, because
		// LookRotation with an up hint parallel to the forward axis has no single answer.
		if(Vector3.Angle (axis,Vector3.right)>0.0001f)
			transform.rotation=Quaternion.LookRotation(axis,Vector3.right);
		else
			transform.rotation=Quaternion.LookRotation(axis,Vector3.up);		
	}
	
	public void ResetRotation()
	{
		ResetRotation(parent.localToWorldMatrix.MultiplyVector(bindNormalInParent));
	}
	
	public virtual void OnDrag()
	{
		
		if(!boolDragMove)
		{
			// For example, moving 15 px in x and 10 px in y does nothing, while moving 25 px in x
			// starts the drag for the rest of this press.
			if(Mathf.Abs(mouseDownPos.x-Input.mousePosition.x)<dragDelta && Mathf.Abs(mouseDownPos.y-Input.mousePosition.y)<dragDelta)
			{
				return;
			}
			boolDragMove=true;
		}

		Ray r=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		// Hits count only on colliders whose transform parent is the picked part's logical parent,
		// which in practice is that parent's "meshcollider" child.
		if(Physics.Raycast(r,out hit) && hit.collider.transform.parent==mousepickObj.parent)
		{
			mousepickObj.transform.position=hit.point;
			mousepickObj.ResetRotation(hit.normal);
			parent.GetComponent<BasicObj>().ChangeBindPosNormal(this,hit.point,hit.normal);
			Rotator rotator=mousepickObj.GetComponent<Rotator>();
			if(rotator!=null)
			{
				rotator.Reset();
				
			}
			else
			{
				// A non-joint part moved here can carry joints, which live under /Body, so those
				// joints are moved back to their stored anchors.
				ResetSonJointAnchor(GameObject.Find("/Body").transform);
			}
		}
	}
	
	void ResetSonJointAnchor(Transform trans)
	{
		// Scans only the direct children of the given transform, and expects each matching
		// AttachObj to have a Rotator.
		for(int i=0;i<trans.childCount;i++)
		{
			Transform son=trans.GetChild(i);
			AttachObj att=son.GetComponent<AttachObj>();
			if(!att)
				continue;
			
			if(att.IsChildOf(transform))
			{
				att.transform.position=att.parent.localToWorldMatrix.MultiplyPoint(att.bindPosInParent);
				att.ResetRotation(att.parent.localToWorldMatrix.MultiplyVector(att.bindNormalInParent));
				son.GetComponent<Rotator>().Reset();
			}
			
		}
	}
	
	bool IsChildOf(Transform pa)
	{
		// The first step follows the logical parent field, and every later step follows
		// Transform.parent.
		for(Transform p=parent;p;p=p.parent)
		{
			if(p==pa)
				return true;
		}
		return false;
	}
	
	public virtual void MouseDown(GameObject obj)
	{
		// Attaches this part, which is the one being created, to obj and ends the creation step by
		// clearing creatingObj.
		parent=obj.transform;
		transform.parent=obj.transform;
		obj.GetComponent<BasicObj>().AddSon(this);
		transform.Find("meshcollider").gameObject.layer=LayerMask.NameToLayer("BodyObj");
		
		creatingObjsManage.creatingObj.OnFocus();
		creatingObjsManage.creatingObj=null;
		focusObjTranfrom=null;
	}
	
	void CaculateSelfMass()
	{
		// A son's mass is a fraction of its parent's: for example, a shoulder of mass 10 gives a
		// son 2, and that son's own son gets 0.5.
		if(parent.GetComponent<ShoulderObj>())
		{
			selfMass=parent.GetComponent<BasicObj>().selfMass/5;
		}
		else
			selfMass=parent.GetComponent<BasicObj>().selfMass/4;

		// The robot's root part is the one holding the rigidbody behind the parent's collider, and
		// its mass is reset to the sum of selfMass over its AttachObj descendants.
		BasicObj robotRootObj=parent.collider.attachedRigidbody.GetComponent<BasicObj>();
		float mass=0;
		robotRootObj.CountMass(ref mass);
		robotRootObj.rigidbody.mass=mass;;
	}
	
	public void CountMass(ref float mass)
	{
		mass+=selfMass;
		// Descends only through transform children that have an AttachObj.
		for(int i=0;i<transform.childCount;i++)
		{
			Transform son=transform.GetChild(i);
			AttachObj att=son.GetComponent<AttachObj>();
			if(att!=null)
			{
				att.CountMass(ref mass);
			}
		}
	}
	
	public virtual void MouseUp()
	{
	}
	
	
	public virtual void OnFocus()
	{
		if(bodyState.focusObj!=null)
		{
			bodyState.focusObj.OnLooseFocus();
		}
		
		bodyState.focusObj=this;
		ShowUI(true);
	}
	
	public virtual void OnLooseFocus()
	{
		ShowUI(false);
	}
		
	public void OnDelete()
	{
		GameObject.Find("Main Camera").GetComponent<MainUI>().points+=points;
		// Copied first because each son's OnDelete removes it from this list, and changing a List
		// while iterating over it with foreach throws.
		BasicObj[] soArray=new BasicObj[sons.Count];
		sons.CopyTo(soArray);
		foreach(BasicObj son in soArray)
		{
			son.OnDelete();
		}
		
		// Detaching before the recount leaves this part's subtree out of the new mass total.
		transform.parent=null;
		
		if(parent && !GetComponent<Rotator>())
		{
			BasicObj robotRootObj=parent.collider.attachedRigidbody.GetComponent<BasicObj>();
			float mass=0;
			robotRootObj.CountMass(ref mass);
			robotRootObj.rigidbody.mass=mass;
		}
			
		if(parent)
			parent.GetComponent<BasicObj>().sons.Remove(this);
		
		SendMessage("OnGameObjectDelete",SendMessageOptions.DontRequireReceiver);
		
		Destroy(gameObject);
	}
	
	protected BasicObj GetRaycastObj()
	{
		Ray r=Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit hit;
		Physics.Raycast(r,out hit);
		// A hit on a "meshcollider" child has no BasicObj of its own, so the owner is taken from
		// the child's transform parent.
		if(hit.collider.GetComponent<BasicObj>())
		{
			return hit.collider.GetComponent<BasicObj>();	
		}
		return hit.collider.transform.parent.GetComponent<BasicObj>();
	}
	
	public void ChangeShaders(bool boolDefault)
	{
	}
	
	public void StartRecuisive()
	{
		Start();
		
		for(int i=0;i<transform.childCount;i++)
		{
			Transform son=transform.GetChild(i);
			BasicObj att=son.GetComponent<BasicObj>();
			if(att!=null)
			{
				att.StartRecuisive();
			}
		}
	}
	
	public void ChangeLayerState(Transform ts,bool ignore)
	{
		// Every BasicObj in the subtree must have a "meshcollider" child.
		if(ignore)
			ts.Find("meshcollider").gameObject.layer=LayerMask.NameToLayer("Ignore Raycast");
		else
			ts.Find("meshcollider").gameObject.layer=LayerMask.NameToLayer("BodyObj");
		
		for(int i=0;i<ts.transform.childCount;i++)
		{
			Transform son=ts.transform.GetChild(i);
			if(son.GetComponent<BasicObj>())
			ChangeLayerState(son,ignore);
		}
	}
	
	public virtual void Save(BECode be)
	{
		
	}
	
	public virtual void ShowUI(bool b)
	{
			
	}
	
	
	public virtual void Load (BECode be,Transform uplevel,RobotParts parts)
	{}
	
	public void AddSon(BasicObj son)
	{
		// Duplicates are ignored, but the son's mass and GameObj.Start still run on every call.
		if(sons.IndexOf(son)<0)
			sons.Add(son);
		son.CaculateSelfMass();
		
		son.GetComponent<GameObj>().Start();
		
	}
}
