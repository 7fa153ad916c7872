/*
 * Level-selection screen. It marks the cross-scene state and reloads the previously chosen level
 * into the ground plane if that file still exists under "levels/". Its Load, Play and Back buttons
 * route through a file dialog, a difficulty dialog or the cbOnNext/cbOnPre callbacks, which
 * another component has to assign.
 */
using UnityEngine;

public class SelectLevelUI : MonoBehaviour {
	public delegate void CBOnNext();
	public delegate void CBOnPre();
	public CBOnNext cbOnNext;
	public CBOnPre cbOnPre;
	
	GroundPlane plane;
	
	public GUISkin skin;
	public Rect boxRect = new Rect(450, 730, 148, 27);
	public Rect windowRect = new Rect(145, 2, 182, 83);
	public Rect[] rects = new Rect[8];
	
	/// <summary>
	/// This runs in Awake so the state is set before any Start.
	/// </summary>
	void Awake(){
		CrossScene.Instance().state = CrossScene.State.SelectLevel;
		CrossScene.Instance().Call();
	}
	
	// Use this for initialization
	void Start () {
		plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
		// A stale selection whose file has gone is cleared, which also hides the Play button.
		if(!System.IO.File.Exists("levels/" + CrossScene.Instance().selectLevel)){
			CrossScene.Instance().selectLevel = string.Empty;
		}else{
			print("has:" + "levels/" + CrossScene.Instance().selectLevel);
		}
		
		if(CrossScene.Instance().selectLevel.Length > 0){
			plane.Load("levels/" + CrossScene.Instance().selectLevel);
		}

		rects[0] = new Rect(164, 35, 50, 34);
		rects[1] = new Rect(874, 688, 100f, 60);
		rects[2] = new Rect(50, 688, 100f, 60);
	}
	
	void OnGUI() {
		GUIHelper.SetMatrix(skin);
		if(GUI.Button(rects[0], Lang.S(Lang.V.Load)))
		{
			FileDlg fileDlg = GetComponent<FileDlg>();
			fileDlg.cbOnOK = OnLoadLevel;
			GetComponent<FileDlg>().SetPath("levels", true);
		}
		
		if(CrossScene.Instance().selectLevel.Length > 0)
			if(GUI.Button(rects[1], Lang.S(Lang.V.Play)))
			{
				// Offline play opens the difficulty dialog first; online play goes straight to the
				// next step.
				if(!CrossScene.Instance().boolOnline){
					GetComponent<DifficultDlg>().enabled = true;
				}else{
					cbOnNext();
				}
			}

		if(GUI.Button(rects[2], Lang.S(Lang.V.Back))){
			cbOnPre();
		}
	}
	
	/// <summary>
	/// FileDlg callback; an empty filename means nothing was chosen. It loads the full path, but
	/// only the bare name is saved under /level and in CrossScene, so ".../levels/arena.lvl" is
	/// stored as "arena.lvl" and Start later prepends "levels/".
	/// </summary>
	void OnLoadLevel(string path, string filename, string word){
		if(filename.Length <= 0)
			return;
		plane.Load(filename);
		
		BECodeLib.BECode be = GameSave.Instance().be;
		be.FindNode("/level");
		
		string deststr = System.IO.Path.GetFileName(filename);
		be.focusNode.SetObj<string>(deststr);
		GameSave.Instance().Save();
		CrossScene.Instance().selectLevel = deststr;
	}
}
