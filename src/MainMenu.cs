/*
 * Draws the main menu and keeps the player's name, network region and language in the save file.
 * Awake marks the scene as the main menu. Start copies the saved name and region into CrossScene.
 * OnGUI holds the buttons that set CrossScene flags and load the other scenes. Multiplayer is held
 * back until a name and a known region exist, and the menu gets these by opening RenameDlg or
 * AreaDlg with OnRename or OnChangeArea as the callback, which write the change back through
 * GameSave.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour
{
	
	public GUISkin skin;
	public GUISkin globalSkin;
	
	public Rect[] rects=new Rect[11];
	
	void Awake()
	{
        // Awake runs before any Start, so other objects that read the state in their Start already
        // see the menu state.
        CrossScene.Instance().state = CrossScene.State.MainMenu;
	}
    // Use this for initialization
    void Start()
    {
        GUIHelper.skin = globalSkin;
		rects[0] = new Rect(50, 100, 250, 34);
		rects[1] = new Rect(50, 200, 250, 34);
		rects[2] = new Rect(50, 250, 250, 34);
		rects[3] = new Rect(900, 720, 100, 34);
		rects[4] = new Rect(900, 50, 100, 34);
		rects[5] = new Rect(468, 2, 300, 34);
		rects[6] = new Rect(14, 723, 209, 34);
		rects[7] = new Rect(229, 724, 137, 34);
		rects[8] = new Rect(160, 681, 200, 34);
		rects[9] = new Rect(15, 682, 137, 34);
		rects[10] = new Rect(50, 150, 250, 34);

        BECodeLib.BECode be = GameSave.Instance().be;
        be.FindNode("/name");
        // FindNode moves the reader to the node, and Read then takes its value.
        be.Read(out CrossScene.Instance().yourName);

        be.FindNode("/netarea");
        int area;
        be.Read(out area);
        // The region is stored as an int and cast back to the enum.
        CrossScene.Instance().area = (Lang.V)area;
        CrossScene.Instance().boolOnline = false;

    }

    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
		if (GUI.Button(rects[0], new GUIContent(Lang.S(Lang.V.multi_game),Lang.S(Lang.V.multigame_Desc))))
        {
            // Each missing requirement opens its own dialog and returns, which skips drawing the
            // rest of the menu for this frame. Once both are set, the next click goes on to the
            // scene load.
            if (CrossScene.Instance().yourName == string.Empty)
            {
                GetComponent<RenameDlg>().Show(Lang.S(Lang.V.ChangeName), CrossScene.Instance().yourName);
                GetComponent<RenameDlg>().cbOnOK = OnRename;
                return;
            }
            else if (CrossScene.Instance().area == Lang.V.NetArea_Unknow)
            {
                GetComponent<AreaDlg>().enabled = true;
                GetComponent<AreaDlg>().cbOnOK = OnChangeArea;
                return;
            }
            else
            {
                // The init method is chosen before the scene change. The network version is used
                // here, while single play also sets isServer.
                CrossScene.Instance().cbOnCall = CrossScene.Instance().InitRobotSelectNet;
                Application.LoadLevel("RobotSelect");
            }
        }
			
        if (GUI.Button(rects[10], new GUIContent(Lang.S(Lang.V.single_game),Lang.S(Lang.V.single_game_Desc))))
        {
            CrossScene.Instance().isServer = true;
            CrossScene.Instance().cbOnCall = CrossScene.Instance().InitRobotSelect;
            Application.LoadLevel("RobotSelect");
        }

        if (GUI.Button(rects[1], new GUIContent(Lang.S(Lang.V.robot_editor),Lang.S(Lang.V.robot_editor_Desc))))
        {
            Application.LoadLevel("RobotType");
        }

        if (GUI.Button(rects[2], new GUIContent(Lang.S(Lang.V.level_editor),Lang.S(Lang.V.level_editor_Desc))))
        {
        Application.LoadLevel("NetLevelEditor");
        }

        if (GUI.Button(rects[3], Lang.S(Lang.V.Quit)))
        {
            Application.Quit();
        }
		if (GUI.Button(rects[4], new GUIContent(Lang.S(Lang.V.Language),Lang.S(Lang.V.Language_Desc))))
		{
			// Any language other than English switches to English, so the button toggles between
			// the two.
			if(Lang.Instance().type==Lang.LanguageType.English)
			{
				Lang.Instance().type=Lang.LanguageType.Chinese_Simplified;
			}
			else
			{
				Lang.Instance().type=Lang.LanguageType.English;
			}
            GameSave.Instance().be.FindNode("/lang").SetObj((int)Lang.Instance().type);
            GameSave.Instance().Save();
		}
		GUI.contentColor = Color.white;
		GUI.Label(rects[5],"Roblade 0.8 patch32 beta");
		// The return value is dropped, so typing here changes nothing; the name changes only
		// through the rename dialog.
		GUI.TextField(rects[6],CrossScene.Instance().yourName);
		if(GUI.Button(rects[7],Lang.S(Lang.V.ChangeName)))
		{
			GetComponent<RenameDlg>().Show(Lang.S(Lang.V.ChangeName),CrossScene.Instance().yourName);
			GetComponent<RenameDlg>().cbOnOK=OnRename;
		}
		GUI.TextField(rects[8],Lang.S(CrossScene.Instance().area));
		if(GUI.Button(rects[9],Lang.S(Lang.V.NetArea)))
		{
			GetComponent<AreaDlg>().enabled=true;
            GetComponent<AreaDlg>().cbOnOK = OnChangeArea;
		}

        GUIHelper.ShowToolTip();
    }
    /// <summary>
    /// An empty name or one longer than 20 characters becomes "Player". For example, a 25-character
    /// name is stored as "Player".
    /// </summary>
    void OnRename(string name)
    {
        if (name.Length > 20 || name.Length == 0)
        {
            name = "Player";
        }
        CrossScene.Instance().yourName = name;
        BECodeLib.BECode be = GameSave.Instance().be;
        be.FindNode("/name");
        // FindNode leaves the target in focusNode, and SetObj writes there before the file is
        // saved.
        be.focusNode.SetObj(name);
        GameSave.Instance().Save();
    }
    void OnChangeArea(Lang.V area)
    {
        CrossScene.Instance().area = area;

        BECodeLib.BECode be = GameSave.Instance().be;
        be.FindNode("/netarea");
        be.focusNode.SetObj((int)area);
        GameSave.Instance().Save();
    }
}
