/*
 * A single instance that holds settings kept across scene loads and drives the menu flow between
 * scenes. Each On... method stores an init callback in cbOnCall and loads a scene. Call runs that
 * callback, which wires the new scene's back and next buttons to the next On... step. boolOnline
 * decides whether Back leads to the hall or to robot selection.
 */
using BECodeLib;
using UnityEngine;

public class CrossScene {
	public delegate void CBOnCall();
	
	public enum State {
		Unknow,
		MainMenu,
		ManEditor,
		LevelEditor,
		SelectLevel,
		SelectRobot,
		Game
	}
	
	public string roomName = Lang.S(Lang.V.noname);
	public uint maxPlayer = 64;
	
	public string selectRobot;
	public string selectLevel;
	public bool isServer;
	public bool boolOnline = false;
	public Lang.V area;
	
	public string yourName = "Player";
	public string gameTypeName = "patch32";
	
	public string robotType = "tank";
	public float enemyDamage = 0.5F;
	public float enemyHP = 100;
	public float mouseSpeed = 2;
	
	public HostData hostData;

	// Next Scene Call Function
	public CBOnCall cbOnCall;

	private static CrossScene instance;
	public State state = State.Unknow;

	public static CrossScene Instance() {
		// On first access, the Unity vector, quaternion, matrix and byte-array types are
		// registered with BECode. Later accesses skip this step.
		if (instance == null) {
			BECode.Node.AddCustomType(typeof(byte[]));
			BECode.Node.AddCustomType(typeof(Vector2));
			BECode.Node.AddCustomType(typeof(Vector3));
			BECode.Node.AddCustomType(typeof(Vector4));
			BECode.Node.AddCustomType(typeof(Quaternion));
			BECode.Node.AddCustomType(typeof(Matrix4x4));
			instance = new CrossScene();
		}
		return instance;
	}

	public void Call() {
		// This throws if no callback has been stored yet.
		cbOnCall();
	}
	public void InitRobotSelect() {
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnPre = OnMainMenu;
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnNext = OnSelectLevel;
	}
	
	public void InitRobotSelectNet() {
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnPre = OnMainMenu;
		GameObject.Find("/Main Camera").GetComponent<SelectRobotUI>().cbOnNext = OnHall;
	}
	
	void OnMainMenu() {
		if(Network.peerType != NetworkPeerType.Disconnected)
			Network.Disconnect();
		Application.LoadLevel("mainmenu");
	}

	public void OnHall() {
		// InitSelectLevel later reads this flag to route Back to the hall.
		boolOnline = true;
		cbOnCall = Instance().InitHall;
		Application.LoadLevel("Hall");
		
		Screen.lockCursor = false;
		Screen.showCursor = true;
	}
	void InitHall() {
		GameObject.Find("/Main Camera").GetComponent<HallUI>().cbOnPre = OnRobotSelect;
	}

	public void OnSelectLevel() {
		cbOnCall = Instance().InitSelectLevel;

		Application.LoadLevel("LevelSelect");
		
		Screen.lockCursor = false;
		Screen.showCursor = true;
	}
	void InitSelectLevel() {
		if(boolOnline)
			GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnPre = OnHall;
		else
			GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnPre = OnRobotSelect;
				
		GameObject.Find("/Main Camera").GetComponent<SelectLevelUI>().cbOnNext = OnGame;
	}
	
	/// <summary>
	/// The flag picks the online or offline robot-select wiring and is then cleared, so level
	/// selection sends Back to robot select until OnHall sets it again.
	/// </summary>
	void OnRobotSelect() {
		if(boolOnline)
			Instance().cbOnCall = Instance().InitRobotSelectNet;
		else
			Instance().cbOnCall = Instance().InitRobotSelect;
			
		boolOnline = false;
		Application.LoadLevel("RobotSelect");
	}
	void OnGame() {
		Application.LoadLevel("NetGame");
	}
	
	public void BackToSelectLevel() {
		cbOnCall = Instance().InitBackToSelectLevel;
		Application.LoadLevel("LevelSelect");
	}
	
	void InitBackToSelectLevel() {
		InitSelectLevel();
		// This reuses the normal level-select wiring, then also sets the ground plane's
		// boolLoadEditLevel flag.
		GameObject.Find("/Plane").GetComponent<GroundPlane>().boolLoadEditLevel = true;
	}
}
