/*
 * Provides the level editor toolbar. Save and Load both open the FileDlg on the levels folder
 * beside the data path, and each sets its own callback first. Saving writes the GroundPlane into a
 * BECode tree, and loading hands the picked file to GroundPlane.Load. The Menu button asks for
 * confirmation through QuestionDlg before returning to the main menu scene.
 */
using UnityEngine;

using System;
using BECodeLib;

public class LevelEditorUI : MonoBehaviour{
	private GroundPlane plane;
	
	public Rect[] rects = new Rect[3];
	
	void Awake(){
		CrossScene.Instance().state = CrossScene.State.LevelEditor;
	}
	
	void Start(){
		plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
		rects[0] = new Rect(20, 10, 350, 60);
		rects[1] = new Rect(280, 20, 80, 40);
		rects[2] = new Rect(380, 20, 80, 40);
	}
	
	void OnGUI(){
		GUIHelper.SetMatrix();
		
		// Saving is offered only once the left side has a building; until then a notice box
		// replaces the button.
		if(plane.redTeamBuildingNum <= 0){
			GUI.Box(rects[0], Lang.S(Lang.V.At_least_ONE_Buildling_at_left_side));
		}else if (GUI.Button(rects[1], Lang.S(Lang.V.Save))) {
			FileDlg file = GetComponent<FileDlg>();
			file.cbOnOK = OnSaveLevel;
			GetComponent<FileDlg>().SetPath(Application.dataPath + "/../levels", true);
        }
		
		if (GUI.Button(rects[2], Lang.S(Lang.V.Load))) {
            GroundPlane groundPlane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
            // Any building still being placed is destroyed before a level is loaded.
            if(groundPlane.creatingBuilding){
                GameObject.Destroy(groundPlane.creatingBuilding);
            }
			FileDlg file = GetComponent<FileDlg>();
			file.cbOnOK = OnLoadLevel;
			GetComponent<FileDlg>().SetPath(Application.dataPath + "/../levels", true);
        }
	}
	
	void OnSaveLevel(string path, string filename, string word){
        if(word.Length <= 0){
            return;
        }
        BECode bc=new BECode();
		bc.AddNode<string>("root", "level");
        GameObject.Find("Plane").GetComponent<GroundPlane>().Save(bc);
        // The extension is added unless the name already contains it anywhere, so "map" becomes
        // "map.besharp".
        if(word.IndexOf(".besharp")>=0){
            bc.Save(path+"/"+word, false);
        }else{
            bc.Save(path+"/"+word+".besharp", false);
        }
	}
	
	void OnLoadLevel(string path, string filename, string word){
        // Loading needs an entry picked in the list, because a typed name alone gives an empty
        // filename.
        if(filename.Length <= 0){
            return;
        }
        GameObject.Find("Plane").GetComponent<GroundPlane>().Load(filename);
	}
	
    void Update(){
		if ( Input.GetButtonDown ("Menu")) {
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu), Lang.S(Lang.V.Back_to_Main_Menu));
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK = OnMainMenu;
		}
	}
	
	void OnMainMenu(){
		Application.LoadLevel("mainmenu");
	}
}
