/*
 * Keyframed joint animation for one robot: frames are kept sorted by time, each holding one angle
 * per joint in allJoints order. While playing, FixedUpdate slerps every joint between the current
 * and next frame and drives walking, rushing or jumping from the frame's foot state, releasing
 * AnimSet's playing slot at the last frame. Loop replays the motion without taking the slot, and
 * Save/Load write the name, key, flags, drag target and frames.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class TimeAnim : ScriptableObject {
	public int index=0;
	public int jointNum=0;
	public List<AnimFrame> frames;
	public float maxTimeLen=3;
	public List<Rotator> allJoints;
	public AnimSet animSet;
	public KeyCode keyCode=KeyCode.Mouse0;

	bool boolPlaying=false;
	int currentIndex=0;
	float currentTime;
	public Transform foot;
	public bool boolSuper=false;
	FootState footState;

	public GameObj mouseDragObj;
	public Vector3 mouseDragPlaneRot;

	/// <summary>
	/// Lists are created here, so Initial can fill joints straight after CreateInstance.
	/// </summary>
	void OnEnable () {
		frames=new List<AnimFrame>();
		allJoints=new List<Rotator>();
		boolPlaying=false;
	}

	public void Initial(string name,AnimSet animset){
		this.name=name;
		this.animSet=animset;
		RecordJoints();
	}


	public AnimFrame AddFrame(float time)
	{
		// An over-long time is only logged; the frame is still added.
		if (time>maxTimeLen) {
			Debug.LogError("time>maxTimeLen");
		}
		AnimFrame res=ScriptableObject.CreateInstance<AnimFrame>();
		res.Initial(time,this);
		res.RecordCurrentState();
		int index=0;
		// Inserts after frames of equal or lower time: with times 0, 1, 2, adding 1 lands at index
		// 2.
		for(;index<frames.Count;index++){
			if(time<frames[index].time)
			{
				break;
			}
		}
		frames.Insert(index,res);
		return res;
	}

	public void Delframe(AnimFrame frame){
		frames.Remove(frame);
	}
	
	public bool Play(){
		// A running anim is cut off before any cost check, so it stays stopped even when this play
		// fails.
		if(animSet.playingAnim){
			//the interrupted anim ends here as if it had finished
			animSet.playingAnim.boolPlaying=false;
			animSet.playingNum--;
			if(animSet.playingAnim.boolSuper){
				animSet.member.boolSuper=false;
			}
			animSet.playingAnim=null;
		}
		if(boolSuper){
			// Cost is 20 per second of the last frame's time, e.g. 30 energy for a 1.5 s anim.
			float needEnergy=frames[frames.Count-1].time*20;
			if(animSet.member.energy<needEnergy){
				return false;
			}
			animSet.member.DamageEnergy(needEnergy);
		}
		else{
			// Heat is added before the check, so a refused play still heats the robot.
			animSet.member.heat+=10;
			
			if(animSet.member.heat>100){
				animSet.bodyMove.audio.PlayOneShot(animSet.overHeatAudio);
				return false;
			}
		}
		DoAnim();
		return true;
	}
	public void DoAnim()
	{
		if(boolSuper){
			animSet.member.boolSuper=true;
		}
		currentIndex=0;
		footState=frames[0].footState;
		currentTime=0;
		boolPlaying=true;
		animSet.playingNum++;
		animSet.playingAnim=this;
	}
	
	public void StartMouseDrag()
	{
		// Snaps to the first frame's pose before handing the drag body and plane rotation to
		// RobotMove.
		frames[0].ResetAllJointToRecord();
		if(mouseDragObj){
			animSet.bodyMove.SetMouseDragObj(mouseDragObj.collider.attachedRigidbody,mouseDragPlaneRot);
		}
	}
	
	public void FixedUpdate () {
		if(!boolPlaying){
			return;
		}
		float deltaTime=Time.fixedDeltaTime;
		// On the last frame the pose is snapped, its foot state applied once more, and the slot
		// and super flag released.
		if(currentIndex+1>=frames.Count)
		{
			frames[currentIndex].ResetAllJointToRecord();//make sure the anim is accurate.
			footState=frames[currentIndex].footState;
			SetFootState();
			boolPlaying=false;
			animSet.playingAnim=null;
			animSet.playingNum--;
			if(boolSuper){//do anim finished
				animSet.member.boolSuper=false;
			}
			return;
		}
		float length=frames[currentIndex+1].time-frames[currentIndex].time;
		// Fraction between the two frames: with frames at 0 and 0.5 and currentTime 0.2, process
		// is 0.4.
		float process=(currentTime-frames[currentIndex].time)/length;
		for (int i=0; i<allJoints.Count; i++) {
			Quaternion q0=Quaternion.Euler(frames[currentIndex].allJoints[i].angle);
			Quaternion q1=Quaternion.Euler(frames[currentIndex+1].allJoints[i].angle);
			allJoints[i].rotation=Quaternion.Slerp(q0,q1,process);
		}
		currentTime=currentTime+deltaTime;
		if(currentTime>frames[currentIndex+1].time)
		{
			currentIndex++;
			footState=frames[currentIndex].footState;
		}
		SetFootState();
	}

	public void Loop()
	{
		float deltaTime=Time.fixedDeltaTime;
		// Wraps to the start; needs at least two frames since it reads currentIndex+1, and it
		// leaves boolPlaying and foot state untouched.
		if(currentIndex+1>=frames.Count)
		{
			currentIndex=0;
			currentTime=0;
		}
		float length=frames[currentIndex+1].time-frames[currentIndex].time;
		float process=(currentTime-frames[currentIndex].time)/length;
		for (int i=0; i<allJoints.Count; i++) {
			Quaternion q0=Quaternion.Euler(frames[currentIndex].allJoints[i].angle);
			Quaternion q1=Quaternion.Euler(frames[currentIndex+1].allJoints[i].angle);
			allJoints[i].rotation=Quaternion.Slerp(q0,q1,process);
		}
		currentTime=currentTime+deltaTime;
		if(currentTime>frames[currentIndex+1].time)
		{
			currentIndex++;
		}
		
	}


	void SetFootState(){
		// Stay has no case, so it issues no movement.
		switch(footState){
			case FootState.Foward:
				animSet.bodyMove.Walk(0,1);
				break;
			case FootState.Back:
				animSet.bodyMove.Walk(0,-1);
				break;
			case FootState.Left:
				animSet.bodyMove.Walk(-1,0);
				break;
			case FootState.Right:
				animSet.bodyMove.Walk(1,0);
				break;
			case FootState.Rush:
				animSet.bodyMove.Rush(1,0);
				break;
			case FootState.RushBack:
				animSet.bodyMove.Rush(-1,0);
				break;
			case FootState.RushLeft:
				animSet.bodyMove.Rush(0,-1);
				break;
			case FootState.RushRight:
				animSet.bodyMove.Rush(0,1);
				break;
			case FootState.Jump:
				animSet.bodyMove.Jump();
				break;
		}
	}

	public void RecordJoints(){
		allJoints.Clear();
		// Collects joints depth-first from the Shoulder child; this order is the joint position
		// every frame relies on.
		AddJoints(animSet.GetComponent<Transform>().FindChild("Shoulder").GetComponent<BasicObj>());
		jointNum=allJoints.Count;
	}
	
	void AddJoints(BasicObj obj){
		Rotator joint=obj.GetComponent<Rotator>();
		if(joint!=null){
			allJoints.Add(joint);
		}
		foreach (BasicObj son in obj.sons) {
			AddJoints(son);
		}
	}
	
	public void NotifyAddJoint(Rotator joint){
		allJoints.Add(joint);
		foreach(AnimFrame frame in frames){
			frame.NotifyAddJoint(joint);
		}
	}
	
	public void NotifyDelJoint(Rotator joint){
		int index=allJoints.IndexOf(joint);
		if(index<0){
			Debug.Log("cant find joint to del");
			return;
		}
		allJoints.RemoveAt(index);

		foreach(AnimFrame frame in frames){
			// Frames drop the same position to stay aligned with allJoints.
			frame.NotifyDelJoint(index);
		}
	}
	
	public void Save(BECode be){
		be.AddNode("time",this.name);be.GetLastSon();
		be.AddNode("key",(ushort)keyCode);

		be.AddNode("boolSuper",boolSuper);
		// The drag target is saved by partIndex and read back through RobotMember.GetGameObj.
		if(mouseDragObj){
			be.AddNode("mouseDragObj",mouseDragObj.partIndex);
			Debug.Log("name="+mouseDragObj.name+" index="+mouseDragObj.partIndex);
			be.AddNode("dragRot",mouseDragPlaneRot);
		}

		be.AddNode("frames",(byte)0);be.GetLastSon();
		foreach (AnimFrame af in frames) {
			af.Save(be);		
		}
		be.ToParent("time");
		be.ToParent("anims");
	}

	public void Load(BECode be){
		string value;
		be.Read(out value);
		this.name=value;

		be.GetSon("key");
		ushort key;
		be.Read(out key);keyCode=(KeyCode)key;
		be.ToParent("time");

		// boolSuper and the drag target are optional children, detected by GetSon returning
		// non-null.
		if(be.GetSon("boolSuper")!=null){
			be.Read(out boolSuper);
			be.ToParent("time");
		}

		if(be.GetSon("mouseDragObj")!=null){
			int index;
			be.Read(out index);
			be.ToParent("time");
			mouseDragObj=animSet.member.GetGameObj(index);
			be.GetSon("dragRot");
			be.Read(out mouseDragPlaneRot);
			be.ToParent("time");
		}

		be.GetSon("frames");
		int framesnum=be.GetSonNum();
		for (int j=0; j<framesnum; j++) {
			be.GetSon(j);
			float time;
			be.Read(out time);
			AnimFrame   frame=ScriptableObject.CreateInstance<AnimFrame>();
			// The node's value is the frame time; Initial stores it without the 0..5 clamp.
			frame.Initial(time,this);
			frames.Add(frame);
			frame.Load(be);
			be.ToParent("frames");
		}

		be.ToParent("time");
	}
}
