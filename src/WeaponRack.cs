/*
 * Sets up the robot editing scene. It spawns the rack prefab whose name matches
 * CrossScene.robotType and creates that robot's body, then points the camera and mouse pick at the
 * body's shoulder. Clicking a rack part starts creating that part through CreateManage. The
 * WeaponDown and WeaponUp animations toggle mainUI.boolWeapnRackEnable, which gates those clicks.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponRack : MonoBehaviour {
	public MainUI mainUI;
	private MeshSuit meshSuit;
	
	public List<GameObject> robTypes;
	private GameObject rack = null;
	public GameObject grid = null;

	// Use this for initialization
	void Start () {
		grid = GameObject.Find("Grid");
		mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
		// The event fires at the end of WeaponDown and calls WeaponRacksUp, so lowering the rack
		// raises it again unless the UI state is Test or Anim.
		AnimationEvent evt = new AnimationEvent();
		evt.time = gameObject.animation.GetClip("WeaponDown").length;
		evt.functionName = "WeaponRacksUp";
		gameObject.animation.GetClip("WeaponDown").AddEvent(evt);
		
		// ChangeRobotType returns null when no rack prefab name matches robotType.
		RobotParts rp = ChangeRobotType();
		GameObject body = (GameObject)Instantiate(rp.bodyPrefab,new Vector3(-11.09622f, -13.81719f, 62.34995f), Quaternion.identity);
		body.name = body.tag = "Body";
		BodyState bs = body.GetComponent<BodyState>();
		// Start is invoked directly so the body is set up before focusObj and OnStructState are
		// used in this same frame.
		bs.Start();
		
		Transform shoulderObj = body.transform.Find("Shoulder");
		GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = shoulderObj;
		
		bs.focusObj = BasicObj.mousepickObj = shoulderObj.GetComponent<AttachObj>();
		bs.OnStructState();
	}
	
	public RobotParts ChangeRobotType(){
		RobotParts ret = null;
		// Any previous rack is destroyed before its replacement is made.
		if(rack)
			Destroy(rack);
		foreach(GameObject tl in robTypes)
		{
			if(tl.name == CrossScene.Instance().robotType)
			{
				// The new rack is reparented and its local transform reset, so it sits exactly at
				// this object's origin.
				rack = (GameObject)Instantiate(tl, new Vector3(0, 0, 0), tl.transform.rotation);
				rack.transform.parent = transform;
				rack.transform.localPosition = Vector3.zero;
				rack.transform.localRotation = Quaternion.identity;
				rack.transform.localScale = Vector3.one;
				
				ret = GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(CrossScene.Instance().robotType);
				break;
			}
		}
		
		return ret;
	}
		
	public void WeaponRacksDown()
	{
		// Requests are ignored while any clip is playing.
		if(animation.isPlaying)
			return;
		gameObject.animation.Stop();
		gameObject.animation.Play("WeaponDown");
		mainUI.boolWeapnRackEnable = false;
	}
	
	public void WeaponRacksUp()
	{
		switch(mainUI.state)
		{
		case MainUI.State.Test:
		case MainUI.State.Anim:
			return;
		}
		gameObject.animation.Play("WeaponUp");
		mainUI.boolWeapnRackEnable = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetButtonDown("Menu")){
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu), Lang.S(Lang.V.Back_to_Main_Menu));
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
		}
		RaycastHit hit;
		// Only hits on a direct child of the rack count, and that collider's name is used as the
		// part name for CreatePrefab.
		if(Input.GetMouseButtonDown(0) && mainUI.boolWeapnRackEnable && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit) && hit.collider.transform.parent == rack.transform){
			CreateManage cm = GameObject.Find("/CreatingObjs").GetComponent<CreateManage>();
			// Only one object can be in creation at a time.
			if(!cm.creatingObj)
				cm.creatingObj = cm.GetRobotParts(CrossScene.Instance().robotType).CreatePrefab(hit.collider.name).GetComponent<BasicObj>();
		}
	}

	void OnMainMenu()
	{
		Application.LoadLevel("RobotType");
	}
}
