/*
 * Robot-selection screen. It marks the cross-scene state in Awake, then calls Call and installs
 * the global skin in Start. Its buttons either step back or forward through cbOnPre/cbOnNext, or
 * rotate the robot viewing platform.
 */
using UnityEngine;

public class SelectRobotUI : MonoBehaviour {
	public delegate void CBOnNext();
	public delegate void CBOnPre();

	public CBOnNext cbOnNext;
	public CBOnPre cbOnPre;

	public GUISkin globalSkin;
	public GUISkin skin;
	public Rect[] rects = new Rect[3];

	void Awake()
	{
		CrossScene.Instance().state = CrossScene.State.SelectRobot;
	}

	// Use this for initialization
	void Start () {
		CrossScene.Instance().Call();
		GUIHelper.skin = globalSkin;

		rects[0] = new Rect(50, 688, 100f, 60);
		rects[1] = new Rect(874, 688, 100f, 60);
		rects[2] = new Rect(843, 546, 148, 34);
	}
	
	void OnGUI() {
		GUIHelper.SetMatrix(skin);
		if(GUI.Button(rects[0], Lang.S(Lang.V.Back))){
			cbOnPre();
		}
		
		if(GUI.Button(rects[1], Lang.S(Lang.V.Next))){
			cbOnNext();
		}

		if(GUI.Button(rects[2], Lang.S(Lang.V.ChangeRobot))){
			GameObject.Find("Boards").GetComponent<RobotViewPlatform>().Rotate();
		}

		GUIHelper.ShowToolTip();
	}
}
