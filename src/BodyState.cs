/*
 * Builds a robot body and switches it between editor modes. Initial loads the saved structure and
 * animation into the Shoulder tree. Depending on the scene state it disables or merges the
 * attached parts, then broadcasts joint setup, enables movement and adds a team halo. The
 * networked path enters through RPCInitial: a client without the robot file downloads it from the
 * host, then finishes in Initial(NetBirthPoint). Every editor mode method first calls DisableAll
 * and then enables only the camera, UI and physics pieces that mode needs.
 */
using System.IO;
using System.Collections.Generic;
using UnityEngine;
using BECodeLib;

public class BodyState : MonoBehaviour {
	public BasicObj focusObj;
	/// <summary>
	/// Start is public, so this flag stops a second call from repeating the editor focus setup.
	/// </summary>
	bool boolStart = false;
	public string robotType;
	
	List<Rotator> joints = new List<Rotator>();

	RobotParts parts;
	public NetBirthPoint birthPoint;

	public void Start(){
		if(boolStart) {
			return;
		}
		boolStart = true;
		if(CrossScene.Instance().state == CrossScene.State.ManEditor) {
			focusObj = BasicObj.mousepickObj = GameObject.Find("/Body/Shoulder").GetComponent<AttachObj>();
			// This overwrites the previous assignment, so focus ends on this body's own Shoulder.
			focusObj = BasicObj.mousepickObj = transform.Find("Shoulder").GetComponent<AttachObj>();
		}
	}
	
	public void OnStructState() {
		DisableAll();
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = true;
		// A kinematic shoulder holds the body still while its structure is edited.
		GameObject.Find("/Body/Shoulder").rigidbody.isKinematic = true;
	}

	public void OnAnimState() {
		DisableAll();
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = true;
		GameObject.Find("/Building/Weapon Racks").GetComponent<WeaponRack>().grid.active = true;
		GameObject.Find("/Body").GetComponent<RobotMove>().boolSimulate = true;
		GameObject.Find("/Body").GetComponent<RobotMove>().rotY = 0;
		GetComponent<TimeAnimUI>().enabled = true;
		GetComponent<AnimSetUI>().enabled = true;
		GetComponent<FrameUI>().enabled = true;
	}
	public void OnMouseDragState() {
		DisableAll();
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = true;
		
		GameObject.Find("/Body").GetComponent<RobotMove>().rotY = 0;
		
		GetComponent<AnimSetUI>().enabled = true;
		GetComponent<AnimSetUI>().Show();
	}
	public void OnTestState() {
		DisableAll();
		GameObject.Find("/Main Camera").GetComponent<RobotUI>().enabled = true;
		GameObject.Find("/Body").GetComponent<BodyMove>().SetControl(true);
		GameObject.Find("/Body/Shoulder").GetComponent<BasicObj>().ChangeShaders(true);
	}
	
	void DisableAll() {
		// Each mode switch refills energy to 100 and resets every mode-specific toggle to off or
		// default.
		GetComponent<RobotMember>().energy = 100;
		GameObject.Find("/Main Camera").GetComponent<RobotUI>().enabled = false;
		
		GetComponent<TimeAnimUI>().enabled = false;
		GetComponent<AnimSetUI>().enabled = false;
		GetComponent<FrameUI>().enabled = false;
		
		GameObject.Find("/Body/Shoulder").rigidbody.isKinematic = false;
		if(focusObj) {
			focusObj.ShowUI(false);
		}
		GameObject.Find("/Building/Weapon Racks").GetComponent<WeaponRack>().grid.active = false;
		GameObject.Find("/Body").GetComponent<RobotMove>().boolSimulate = false;
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().enabled = false;
		GameObject.Find("/Body/Shoulder").GetComponent<BasicObj>().ChangeShaders(true);
		GameObject.Find("/Body").GetComponent<BodyMove>().SetControl(false);
	}
	
	public void Save(BECode be) {
		// Clearing the list means any joint added afterwards through AddJointToList is numbered
		// from zero again.
		ClearJointList();
		GetComponent<RobotMember>().ClearGameObjs();
		// BirthPoint.Load reads this "type" node back to choose the parts prefab.
		be.AddNode<string>("type", CrossScene.Instance().robotType);
		transform.FindChild("Shoulder").GetComponent<AttachObj>().Save(be);
		GetComponent<AnimSet>().Save(be);
	}
	
	public void Load(BECode be) {
		Transform target = transform.Find("Shoulder");
		GetComponent<RobotMember>().ClearGameObjs();
		be.GetSon("obj");
		// This uses the parts field, so Initial must set it before calling Load.
		target.GetComponent<BasicObj>().Load(be, null, parts);
		GetComponent<AnimSet>().Load(be);
	}

	private void ClearJointList(){
		joints.Clear();
	}
	
	public void AddJointToList(Rotator joint){
		// A joint's index is its position in the list: the first joint gets 0 and the third gets
		// 2.
		joint.index = joints.Count;
		joints.Add(joint);
	}

	public void Initial(BECode be, Team team, RobotParts parts)
	{
		this.parts = parts;
		tag = "Body";
		
		RobotMember member = GetComponent<RobotMember>();
		Load(be);

		// Outside the man editor, attached objects are disabled. Only the Game scene also combines
		// the meshes.
		if (CrossScene.Instance().state != CrossScene.State.ManEditor)
			AttachObj.DisableAll(transform);
		if (CrossScene.Instance().state == CrossScene.State.Game)
			RobotMeshCombiner.Combine(gameObject);

		// The broadcast comes after Load, so the newly loaded children receive it too.
		BroadcastMessage("OnFindJointAffactMelees");
		GetComponent<BodyMove>().enabled = true;

		member.team = team;
		GameObject halo;
		// Blue gets the blue halo; every other team gets the red one.
		if(team == Team.Blue)
			halo = CommonPrefabs.Instance().blueHalo;
		else
			halo = CommonPrefabs.Instance().redHalo;
		// The halo is parented to the Shoulder and placed 0.3 units below the body's origin.
		GameObject obj = (GameObject)Instantiate(halo, Vector3.zero, Quaternion.identity);
		obj.transform.parent = transform.Find("Shoulder");
		obj.transform.position = transform.position + new Vector3(0, -0.3f, 0);
	}

	[RPC] void RPCInitial(
		NetworkViewID viewID,
		NetworkMessageInfo msg
	) {
		NetworkView nv = NetworkView.Find(viewID);
		birthPoint = nv.observed as NetBirthPoint;
		
		// A client without the file posts a chat notice and asks the host for it; OnGetFile
		// resumes later. A host without the file only logs an error, and the body is never
		// initialised.
		if( ! File.Exists(birthPoint.file)) {
			if(Network.isClient) {
				GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(
					Lang.S(Lang.V.Downloadrobot) + ":" + MD5Helper.Instance().GetShortName(birthPoint.file),
					Color.white
				);
				GameObject.Find("Main Camera").GetComponent<TransferManager>().WantFileFromHost(
					birthPoint.file,
					OnGetFile
				);
			}
			else {
				Debug.LogError("Host cant find file:" + birthPoint.file);
			}
		}
		else {
			Initial(birthPoint);
		}
	}
	
	public void Initial(NetBirthPoint birthPoint) {
		this.birthPoint = birthPoint;
		BECode be = new BECode();
		be.Load(birthPoint.file, false);
		Initial(be, birthPoint.team, birthPoint.parts);

		RobotMember member = GetComponent<RobotMember>();
		member.playerIndex = birthPoint.playerIndex;
		member.creator = birthPoint;

		member.level = birthPoint.level;

		// Passing true includes inactive children, so network views on disabled parts are enabled
		// as well.
		foreach(NetworkView nv in GetComponentsInChildren<NetworkView>(true)) {
			nv.enabled = true;
		}
		// Online, only the owner gets control. Offline, every birth point except a RandomBirth
		// gives control. Copies this peer does not own are smoothed by the interpolated transform.
		if(CrossScene.Instance().state == CrossScene.State.Game) {
			if(CrossScene.Instance().boolOnline)
				GetComponent<BodyMove>().SetControl(networkView.isMine);
			else if (!(birthPoint is RandomBirth))
				GetComponent<BodyMove>().SetControl(true);
			
			if(!networkView.isMine)
				GetComponent<NetworkInterpolatedTransform>().enabled = true;
		}
	}
	
	void OnGetFile(NetworkPlayer player) {
		print("OnGetFile");
		GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(
			Lang.S(Lang.V.DownloadRobotOK),
			Color.white
			);
		// This reuses the birth point stored by RPCInitial before the download started.
		Initial(birthPoint);
	}
}
