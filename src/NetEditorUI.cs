/*
 * Adds save, load and back-to-menu controls to the level editor. Awake sets the level-editor state
 * that LevelMainUI checks in Start. Save and Load hand OnSaveLevel or OnLoadLevel to FileDlg on
 * the levels folder, and these serialize or restore the GroundPlane through BECode.
 */
using UnityEngine;
using BECodeLib;

public class NetEditorUI : MonoBehaviour {
	public GUISkin globalSkin;
	private Icons icons;
    public Rect[] rects = new Rect[2];

    void Awake()
    {
        // This runs in Awake so the state is already set when LevelMainUI.Start reads it.
        CrossScene.Instance().state = CrossScene.State.LevelEditor;
    }

	// Use this for initialization
	void Start () {
	    GUIHelper.skin=globalSkin;
		icons = GameObject.Find("/Icons").GetComponent<Icons>();
		
		rects[0]=new Rect(280,20,80,40);
		rects[1]=new Rect(380,20,80,40);
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		if(GUI.Button(rects[0],new GUIContent(icons.icons[9],Lang.S(Lang.V.Save))))
		{
			FileDlg dlg=GetComponent<FileDlg>();
			dlg.cbOnOK=OnSaveLevel;
			GetComponent<FileDlg>().SetPath(Application.dataPath+"/../levels", true);
		}
		if(GUI.Button(rects[1],new GUIContent(icons.icons[10],Lang.S(Lang.V.Load))))
		{
			GroundPlane gp=GameObject.Find("/Plane").GetComponent<GroundPlane>();			
			// An unplaced building is destroyed before a load starts.
			if(gp.creatingBuilding)
			{
				Destroy(gp.creatingBuilding);
			}

			FileDlg dlg=GetComponent<FileDlg>();
			dlg.cbOnOK=OnLoadLevel;
			GetComponent<FileDlg>().SetPath(Application.dataPath+"/../levels", true);
			
		}
	}

	// Update is called once per frame
	void Update () {
		// The dialog's OK button loads the main menu scene.
		if(Input.GetButtonDown("Menu"))
		{
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().Show(Lang.S(Lang.V.Menu),Lang.S(Lang.V.Back_to_Main_Menu));
			GameObject.Find("Main Camera").GetComponent<QuestionDlg>().cbOnOK=OnMainMenu;
		}
	}

	void OnSaveLevel(string path, string filename,string word)
	{		
		// An empty typed name cancels the save. An existing file chosen in the dialog is
		// overwritten in place of path plus word.
		if(word.Length<=0)
			return;
		
		BECode be = new BECode();				
		be.AddNode("root", "level");
		GameObject.Find("Plane").GetComponent<GroundPlane>().Save(be);
        string pathname;
        if (filename.Length > 0)
        {
            pathname = filename;
        }
        else
        {
            pathname = path + "/" + word;
        }
		be.Save(pathname,false);
        MD5Helper.Instance().ChangeFileName(pathname);
	}
	void OnLoadLevel(string path, string filename,string word)
	{	
		if(filename.Length<=0)
			return;
		GameObject.Find("Plane").GetComponent<GroundPlane>().Load(filename); 
	}

	void OnMainMenu()
	{
		Application.LoadLevel("mainmenu");
	}
}
