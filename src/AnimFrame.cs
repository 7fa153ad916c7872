/*
 * Stores one keyframe of a TimeAnim: foot state, time and one angle per joint, kept in the same
 * order as the owning anim's joint list. Capture, restore, the Notify calls and Save/Load all rely
 * on that positional match.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class AnimFrame :ScriptableObject
{
	public FootState footState;
	/// <summary>
	/// Clamps to 0..5, so 7 becomes 5 and -1 becomes 0; Initial writes m_time directly and skips
	/// this clamp.
	/// </summary>
	public float time
	{
		set {
			m_time=value;
			m_time=Mathf.Min(m_time,5);
			m_time=Mathf.Max(m_time,0);
		}
		get{return m_time;}
	}
	float m_time;
	public List<JointState> allJoints;
	TimeAnim anim;
	public void Initial(float time,TimeAnim anim){
		this.anim=anim;
		this.m_time=time;
		allJoints=new List<JointState>();
	}
	public void RecordCurrentState(){
		allJoints.Clear();
		foreach(Rotator joint in anim.allJoints)
		{
			JointState js=ScriptableObject.CreateInstance<JointState>();
			js.Initial(joint);
			allJoints.Add(js);
		}
	}
	
	public void ResetAllJointToRecord(){
		// Writes back by position, so the anim must hold at least as many joints as were recorded.
		for(int i=0;i<allJoints.Count;i++)
		{
			anim.allJoints[i].angle=allJoints[i].angle;
		}
	}

	public void NotifyAddJoint(Rotator joint){
		JointState js=ScriptableObject.CreateInstance<JointState>();
		js.Initial(joint);
		allJoints.Add(js);
	}

	public void NotifyDelJoint(int index){
		allJoints.RemoveAt(index);
	}

	public void Save(BECode be)
	{
		be.AddNode("frame",m_time);be.GetLastSon();
		be.AddNode("foot",(byte)footState);
		be.AddNode("joints",(byte)0);
		be.GetLastSon();
		// Writes angles in ascending joint-index order, naming each node by that index.
		for(int i=0;i<anim.allJoints.Count;i++){
			bool findit=false;
			for(int j=0;j<anim.allJoints.Count;j++){
				if(anim.allJoints[j].index==i){
					be.AddNode(i.ToString(),allJoints[j].angle);
					findit=true;
					break;
				}
			}
			if(!findit){
				Debug.LogError("cant find joint index"+i);
			}
		}
		be.ToParent("frame");
		be.ToParent("frames");
	}

	public void Load(BECode be)
	{
		byte foot;
		be.GetSon("foot");be.Read(out foot);be.ToParent("frame");
		footState=(FootState)foot;
		be.GetSon("joints");
		int jointsnum=be.GetSonNum();
		for(int i=0;i<jointsnum;i++){
			be.GetSon(i);
			JointState node=ScriptableObject.CreateInstance<JointState>();
			be.Read(out node.angle);
			allJoints.Add(node);
			be.ToParent("joints");
		}
		be.ToParent("frame");
	}
}
