/*
 * Owns a robot's list of TimeAnims, ticks them each physics step, starts them from key presses and
 * relays starts to network peers. Only one anim occupies playingAnim at a time; keyAnims groups
 * anims by trigger key and is rebuilt by ResetKeyAnims after loads or deletes.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;


public class AnimSet : MonoBehaviour {
	
	public RobotMove bodyMove;
	public TimeAnim playingAnim;
	public List<TimeAnim> timeAnims;
	public List<TimeAnim> defaultAnims;
	public RobotMember member;
	public AudioClip overHeatAudio;
	/// <summary>
	/// Absolute time until which FixedUpdate skips all animation; Dizzy(2) at time 10 sets it to
	/// 12.
	/// </summary>
	float dizzyTimer=0;
	public int playingNum;
	
	TimeAnim forwardAnim,backAnim,stayAnim,jumpAnim,rushAnim,rushBackAnim;
	
	NetworkView net;
	
	Dictionary< KeyCode,List<TimeAnim>> keyAnims=new Dictionary< KeyCode,List<TimeAnim>>();

	void Awake () {
		playingNum=0;
		bodyMove=GetComponent<RobotMove>();
		member=GetComponent<RobotMember>();
		net=networkView;
	}

	public void AddAnim(string name){
		TimeAnim ta=ScriptableObject.CreateInstance<TimeAnim>();
		ta.Initial(name, this);
		ta.RecordJoints();
		// A new anim starts with one frame at time 0 holding the current pose; keyAnims is not
		// rebuilt here.
		ta.AddFrame(0);
		timeAnims.Add(ta);
	}
	
	public void DelAnim(TimeAnim anim){
		timeAnims.Remove(anim);
		ResetKeyAnims();
	}
	
	public void Dizzy(float time){
		dizzyTimer=time+Time.time;
	}
	
	public void LoopAnim(FootState state){
		// Looping gives way to any one-shot anim that holds the playing slot.
		if (playingAnim!=null) {
			return;		
		}
		
		switch(state){
		case FootState.Stay:
			if(stayAnim!=null) stayAnim.Loop();
			break;
		case FootState.Foward:
			if(forwardAnim!=null) forwardAnim.Loop();
			break;
		case FootState.Back:
			if(backAnim!=null) backAnim.Loop();
			break;
		case FootState.Left:
			if(forwardAnim!=null) forwardAnim.Loop();
			break;
		case FootState.Right:
			if(forwardAnim!=null) forwardAnim.Loop();
			break;
		}
	}
	
	void FixedUpdate () {
		if(Time.time<dizzyTimer){
			return;
		}
		
		foreach (TimeAnim  ta in  timeAnims) {
			ta.FixedUpdate();		
		}
		
	}

	public void NotifyAddJoint(Rotator joint){
		
		foreach(TimeAnim ta in timeAnims){
			ta.NotifyAddJoint(joint);
		}
	}
	
	public void NotifyDelJoint(Rotator joint){
		
		foreach(TimeAnim ta in timeAnims){
			ta.NotifyDelJoint(joint);
		}
	}

	public void ResetKeyAnims(){
		keyAnims.Clear();
		foreach (TimeAnim ta in timeAnims) {
			if(!keyAnims.ContainsKey(ta.keyCode)){
				keyAnims.Add(ta.keyCode,new List<TimeAnim>());;
			}
			keyAnims[ta.keyCode].Add(ta);
		}
	}
	
	int lastPlayIndex=0;

	void Update () {
		if(!bodyMove.boolControl){
			return;
		}
		if(CrossScene.Instance().boolOnline && !net.isMine){
			return;
		}
		foreach(KeyValuePair<KeyCode,List<TimeAnim>> keyvalue in keyAnims)
		{
			if(Input.GetKeyDown(keyvalue.Key))
			{
				// lastPlayIndex is shared by all keys and wrapped by this key's list size: with
				// two anims on the key and a value of 5, it plays entry 1 and stores 2.
				lastPlayIndex=lastPlayIndex%keyvalue.Value.Count;
				TimeAnim ta=keyvalue.Value[lastPlayIndex++];
				if(Input.GetButton("lock")){
					ta.StartMouseDrag();
				}
				else if(ta.Play()){
					// Peers receive only the index and call DoAnim, so they skip the energy and
					// heat checks made by Play.
					if(CrossScene.Instance().boolOnline){
						net.RPC("RPCPlayAnim",RPCMode.Others,ta.index);
					}
				}
				// Only the first key found pressed is handled each frame.
				break;
			}
			
		}
	}
	
	[RPC]
	void RPCPlayAnim(int index){
		if(index<0 || index>=timeAnims.Count){
			return;
		}
		timeAnims[index].DoAnim();
	}
	[RPC]
	void RPCStartMouseDrag(int index){
		if(index<0 || index>=timeAnims.Count){
			return;
		}
		timeAnims[index].StartMouseDrag();
	}

	public void Save(BECode be){
		be.AddNode("anims",(byte)timeAnims.Count);be.GetLastSon();
		foreach (TimeAnim ta in timeAnims) {
			ta.Save(be);		
		}
		be.ToParent("root");
	}
	
	public void Load(BECode be){
		be.FindNode("/anims");
		byte num;
		be.Read(out num);//anims size
		for(byte i=0;i<num;i++){
			TimeAnim ta=ScriptableObject.CreateInstance<TimeAnim>();
			ta.Initial(string.Empty,this);
			// RPCPlayAnim looks anims up by position in timeAnims, which matches the indices given
			// here in load order.
			ta.index=timeAnims.Count;
			timeAnims.Add(ta);
			be.GetSon(i);
			ta.Load(be);
			be.ToParent("anims");
		}
		be.ToParent("root");
		ResetKeyAnims();
	}

}
