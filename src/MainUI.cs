/*
 * Runs the robot editor's toolbar, points display, save and load, and camera orbit. Toolbar clicks
 * set the requested mode in toolbarInt. OnGUI applies it to state and the Body's BodyState only
 * when no weapon-rack animation is playing, and then raises or lowers the racks. Update turns
 * keyboard axes and mouse drags into orbit steps through Rotate. Saving and loading go through
 * FileDlg callbacks to BECode files, and loading replaces the Body object with one built from the
 * saved robot type.
 */
using UnityEngine;
using BECodeLib;

/// <summary>
/// With this attribute, Awake, Start, Update and OnGUI also run in the Unity editor outside play
/// mode.
/// </summary>
[ExecuteInEditMode] 
public class MainUI : MonoBehaviour
{
    /// <summary>
    /// The budget left for body parts. A negative value blocks saving and turns the GUI red.
    /// </summary>
    public  int points=100;
    public WeaponRack stateMgr;
    public enum State
    {
        Structure,
        Anim,
        MouseDrag,
        Test, Select
    }
    /// <summary>
    /// state is the mode in effect and toolbarInt is the mode requested. They differ only until
    /// OnGUI can switch.
    /// </summary>
    public State state;
    public float rotateSpeed = 400;
    public float minRot = -89;
    public float maxRot = 89;
    /// <summary>
    /// Select is never set by the toolbar, which only maps buttons 0 to 3 to Structure through
    /// Test.
    /// </summary>
    public State toolbarInt=State.Structure;

	public GUISkin skin;

    public bool boolWeapnRackEnable = true;
    Icons icons;
    EditorCamera editorCamera;

    GUIContent[] toolbarStrings=new GUIContent[4];
    
    void Awake()
    {
        CrossScene.Instance().state = CrossScene.State.ManEditor;
    }

	public GUISkin pointsSkin;
	
    public Rect[] rects=new Rect[9];
    // Use this for initialization
    void Start()
    {
        toolbarInt = state = State.Structure;
        stateMgr = GameObject.Find("/Building/Weapon Racks").GetComponent<WeaponRack>();
        editorCamera = GetComponent<EditorCamera>();
        icons = GameObject.Find("/Icons").GetComponent<Icons>();

		toolbarStrings[0]=new GUIContent(icons.icons[0],Lang.S(Lang.V.Edit_physics_part));
		toolbarStrings[1]=new GUIContent(icons.icons[1],Lang.S(Lang.V.Edit_Animation));
        toolbarStrings[2] = new GUIContent(icons.icons[2], Lang.S(Lang.V.SetMouseDragParam));
		toolbarStrings[3]=new GUIContent(icons.icons[3],Lang.S(Lang.V.Test_your_design));
		
		rects[0]=new Rect(15,10,43,43);
		rects[1]=new Rect(70,10,43,43);
		rects[2]=new Rect(125,10,43,43);
		rects[3]=new Rect(180,10,43,43);
        rects[4]=new Rect(235,10,43,43);
        rects[5]=new Rect(290,10,43,43);
		rects[6]=new Rect(355,10,43,43);
		rects[7]=new Rect(450,723,170,45);
        rects[8] = new Rect(916, 730, 100, 34);
	  
		GUIHelper.skin=skin;
    }
    /// <summary>
    /// True while the left mouse button is held after being pressed on the Rotate button. Update
    /// uses this to orbit with the mouse.
    /// </summary>
    private bool boolPress=false;

    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
		if (GUI.Button(rects[4], new GUIContent(icons.icons[9],Lang.S(Lang.V.Save))))
        {
            if (points < 0)
            {
				GameObject.Find("Main Camera").GetComponent<MessageDlg>().Show(Lang.S(Lang.V.Not_enough_points),Lang.S(Lang.V.you_should_delete_some_weapons));
            }
            else
            {
            FileDlg dlg = GetComponent<FileDlg>();
            dlg.cbOnOK = OnSaveRobot;
            GetComponent<FileDlg>().SetPath(Application.dataPath+"/../robots", true);
            }
        }

		if (GUI.Button(rects[5], new GUIContent(icons.icons[10],Lang.S(Lang.V.Load))))
        {
            FileDlg dlg = GetComponent<FileDlg>();
            dlg.cbOnOK = OnLoadRobot;
		    GetComponent<FileDlg>().SetPath(Application.dataPath+"/../robots", true);
        }
		
		for(int i=0;i<toolbarStrings.Length;++i)
		if(GUI.Button(rects[i],toolbarStrings[i]))
        {
            // The button index is cast straight to State, so the order of toolbarStrings must
            // match the enum order.
            toolbarInt=(State)i;
        }

        // The switch waits while the rack animation plays, so a click during it takes effect on a
        // later frame.
        if (toolbarInt != state && !stateMgr.animation.isPlaying)
        {
            state = toolbarInt;
            GameObject body = GameObject.Find("/Body");
            if (toolbarInt == State.Structure)
            {
                body.GetComponent<BodyState>().OnStructState();
            }
            else if (toolbarInt == State.Anim)
            {
                body.GetComponent<BodyState>().OnAnimState();
            }

            else if (toolbarInt == State.MouseDrag)
            {
                body.GetComponent<BodyState>().OnMouseDragState();
            }
            else
            {
                body.GetComponent<BodyState>().OnTestState();
                GameObject.Find("/PlatformTrigger").GetComponent<PlatformTrigger>().enabled = true;
                // Test mode hands control to PlatformTrigger and disables this UI, so no further
                // toolbar changes happen from here.
                this.enabled = false;
            }
            if (boolWeapnRackEnable)
            {
                stateMgr.WeaponRacksDown();
            }
            else
            {
                stateMgr.WeaponRacksUp();
            }
        }

        GUI.skin = pointsSkin;
        // GUI.color is not reset, so the red tint also covers the Rotate button and tooltip drawn
        // later this frame.
        if (points < 0)
            GUI.color = Color.red;

        if (state == State.Structure)
            GUI.Box(rects[7],new GUIContent(Lang.S(Lang.V.Points) + points,Lang.S(Lang.V.You_need_this_to_buy_body_parts)));

		// Any mouse-up anywhere ends the press, even one outside the button.
		if(Event.current.type==EventType.MouseUp)
		{
			boolPress=false;
		}
		
		if(Event.current.type==EventType.MouseDown)
		{
			if(rects[8].Contains(Event.current.mousePosition))
			{
				boolPress=true;
			}
		}

		// A completed click resets the camera to a fixed 45/-45 view.
		if (GUI.Button(rects[8], new GUIContent(Lang.S(Lang.V.Rotate),Lang.S(Lang.V.RotateDesc))))
        {
            editorCamera.rotation.x = 45;
            editorCamera.rotation.y = -45;
        }
        GUIHelper.ShowToolTip();
    }
    void Update()
    {
        // The axes are negated, so the keys turn the view opposite to the raw axis sign.
        float h = -Input.GetAxis("Horizontal");
        float v = -Input.GetAxis("Vertical");
        Rotate(h, v);

        if (Input.GetMouseButton(2) || boolPress)
        {
            Rotate(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"));
        }
    }

    /// <summary>
    /// Horizontal angle wraps by one 360 step per call, for example -5 becomes 355. Vertical angle
    /// is clamped to minRot..maxRot (-89..89 by default). At 400 speed, axis 1 and a 0.02 s frame,
    /// the step is 8 degrees.
    /// </summary>
    void Rotate(float x, float y)
    {
        editorCamera.rotation.x += Time.deltaTime * x * rotateSpeed;

        if (editorCamera.rotation.x < 0)
        {
            editorCamera.rotation.x += 360;
        }
        else if (editorCamera.rotation.x > 360)
        {
            editorCamera.rotation.x -= 360;
        }
        editorCamera.rotation.y += Time.deltaTime * y * rotateSpeed;
        editorCamera.rotation.y = Mathf.Min(maxRot, editorCamera.rotation.y);
        editorCamera.rotation.y = Mathf.Max(minRot, editorCamera.rotation.y);
    }

    /// <summary>
    /// An empty typed name cancels the save. A chosen existing file overrides path plus word, so it
    /// is overwritten.
    /// </summary>
    void OnSaveRobot(string path, string filename,string word)
    {
        if (word.Length <= 0)
            return;
        BECode be = new BECode();
        be.AddNode("root", "robot");
        GameObject.Find("/Body").GetComponent<BodyState>().Save(be);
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

    void OnLoadRobot(string path, string filename,string word)
    {
        if (filename.Length <= 0)
            return;
        points = 100;

        GameObject mCtrl = GameObject.Find("/Body");
        // Destroy takes effect only at the end of the frame. The rename keeps "/Body" lookups
        // during the rest of the load from finding the old object.
        mCtrl.name = "tobeDelete";
        Destroy(mCtrl);

        BECode mReader = new BECode();
        mReader.Load(filename, false);
        // Only the type is read here. The reader is then returned to root so that Initial can read
        // the rest from the top.
        mReader.GetSon("type");
        string mtype;
        mReader.Read(out mtype);
        mReader.ToParent("root");
        // robotType is set before ChangeRobotType is called.
        CrossScene.Instance().robotType = mtype;

        RobotParts parts = GameObject.Find("Building/Weapon Racks").GetComponent<WeaponRack>().ChangeRobotType();
        GameObject.Find("Building/Weapon Racks").GetComponent<WeaponRack>().WeaponRacksDown();
        GameObject go = (GameObject)Instantiate(parts.bodyPrefab, new Vector3(-11.09622f, -13.81719f,62.34995f), Quaternion.identity);
        Transform shoulder = go.transform.Find("Shoulder");
        go.name =go.tag= "Body";
        BodyState itemBS = go.GetComponent<BodyState>();
        // Start is called by hand because Unity would only call it later. This way Initial runs on
        // a started component.
        itemBS.Start();
        itemBS.Initial(mReader, Team.Blue, parts);
        GameObject.Find("/Main Camera").GetComponent<EditorCamera>().focus = shoulder;
        AttachObj mouseIn = shoulder.GetComponent<AttachObj>();
        BasicObj.mousepickObj = mouseIn;
        itemBS.focusObj = mouseIn;
        itemBS.OnStructState();
        state = State.Structure;
    }
}
