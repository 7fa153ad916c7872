/*
 * Runs the level editor's building palette and right-click editing. Start chooses the interactive
 * set as the first tab and switches itself off outside the level editor. OnGUI's three tab buttons
 * call SetFocusPrefabs, which rebuilds the parallel button, tooltip and icon lists. A click in the
 * palette window records selectIndex and asks GroundPlane to begin a placement. GroundPlane and
 * loading code read the choice through GetSelectedBuilding or build saved blocks by name through
 * CreatePrefab.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelMainUI : MonoBehaviour
{
    public List<GameObject> commonPrefabs;
    public List<GameObject> electricPrefabs;
    public List<GameObject> activePrefabs;

    /// <summary>
    /// The list of the tab now shown; buttonCaps, tips and texs are rebuilt from it in reverse
    /// order.
    /// </summary>
    List<GameObject> focusPrefabs;

    protected GroundPlane groundPlane;

    List<GameObject> buttonCaps;

    /// <summary>
    /// An index into buttonCaps, not into focusPrefabs; -1 means nothing is selected.
    /// </summary>
    private int selectIndex = -1;
	
	public GUISkin skin;
	
	public Rect windowRect = new Rect(67, 9, 150, 754);
	
	public Rect[] rects=new Rect[5];
	
	private Vector2 scrollPosition = Vector2.zero;
	
    private List<string> tips;
    private List<Texture2D> texs;

    private Icons icons;
    public EditorCamera editorCamera;

    public Vector2 rotation;

    private string title;

    // Use this for initialization
    void Start()
    {
        groundPlane = GetComponent<GroundPlane>();

        // The Chinese string here is the window title shown for this tab.
        SetFocusPrefabs(activePrefabs,"互动物体");
		rects[0] = new Rect(10, 34, 127, 704);
		rects[1] = new Rect(0, 67, 100, 65);
		rects[2] = new Rect(10, 34, 50, 34);
		rects[3] = new Rect(10, 74, 50, 34);
		rects[4] = new Rect(10, 114, 50, 34);

        rotation.x = rotation.y = 0;
        GameObject cam = GameObject.Find("/Main Camera");
        editorCamera = cam.GetComponent<EditorCamera>();

        // The camera orbits this object.
        if (editorCamera)
        {
            editorCamera.focus = this.transform;
        }
        if (CrossScene.Instance().state != CrossScene.State.LevelEditor)
        {
            // A disabled behaviour gets no Update or OnGUI calls, so icons is only needed in the
            // else branch.
            this.enabled = false;
        }
        else
        {
            icons = GameObject.Find("/Icons").GetComponent<Icons>();
        }
    }

    /// <summary>
    /// Reads the Block component of every prefab, so each prefab in the lists needs one.
    /// </summary>
    void SetFocusPrefabs(List<GameObject> ps,string name)
    {
        title = name;
        focusPrefabs = ps;
        // Any earlier selection pointed into the old list, so it is cleared.
        selectIndex = -1;
        buttonCaps = new List<GameObject>();
        tips = new List<string>();
        texs = new List<Texture2D>();
        // The walk goes backwards, so with three prefabs, button 0 is focusPrefabs[2] and button 2
        // is focusPrefabs[0].
        for (int i = focusPrefabs.Count - 1; i >= 0; --i)
        {
            buttonCaps.Add(focusPrefabs[i]);
            tips.Add(Lang.S(focusPrefabs[i].transform.GetComponent<Block>().descEnum));
            texs.Add(focusPrefabs[i].transform.GetComponent<Block>().logo);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (CrossScene.Instance().state == CrossScene.State.LevelEditor)
        {
            // Only one right-click action runs per click. Cancelling a wire has priority over
            // cancelling a placement, which has priority over deleting the block under the cursor.
            if (Input.GetMouseButtonDown(1))
            {
                if (ElectricNode.selectNode)
                {
                    ElectricNode.selectNode.DisConnect();
                    ElectricNode.selectNode = null;
                }
                else if (groundPlane.creatingBuilding)
                {
                    Destroy(groundPlane.creatingBuilding);
                    groundPlane.creatingBuilding = null;
                }
                else if (Block.mouseInBlock)
                {
                    // The grid cell is cleared before the object goes, so the grid never keeps a
                    // reference to a destroyed block.
                    groundPlane.buildings[Block.mouseInBlock.posX, Block.mouseInBlock.posY, Block.mouseInBlock.posZ] = null;
                    Destroy(Block.mouseInBlock.gameObject);
                }
            }
        }
    }

    void OnGUI()
    {
		GUIHelper.SetMatrix(skin);
		if(GUI.Button(rects[2],new GUIContent(icons.icons[3],"互动")))
		{
			SetFocusPrefabs(activePrefabs,"互动物体");
		}
		if(GUI.Button(rects[3],new GUIContent(icons.icons[11],"电路")))        
		{			
            SetFocusPrefabs(electricPrefabs,"电路");
		}
		if(GUI.Button(rects[4],new GUIContent(icons.icons[2],"普通")))        
		{						
            SetFocusPrefabs(commonPrefabs,"普通物体");
		}

		windowRect = GUI.Window(11,windowRect,WindowFunction,title);

        GUIHelper.ShowToolTip();
    }

    void WindowFunction(int windowID)
    {
		// Each row is rects[1].yMin (67) pixels tall, so ten prefabs give a 670-pixel scroll area.
		// The content is 1 pixel wide, so only vertical scrolling appears.
		scrollPosition = GUI.BeginScrollView(rects[0],scrollPosition,new Rect(0,0,1,buttonCaps.Count*rects[1].yMin));
        for(int i=0;i<buttonCaps.Count;i++)
        {
			// Buttons are 65 high at 67-pixel steps, which leaves a 2-pixel gap between them.
			if(GUI.Button(new Rect(rects[1].xMin,i*rects[1].yMin,rects[1].width,rects[1].height),new GUIContent(texs[i],tips[i])))
            {
                // The index is set before CreateBuilding is called, so GetSelectedBuilding returns
                // this entry from then on.
                selectIndex = i;
                groundPlane.CreateBuilding();
            }
        }
		GUI.EndScrollView();

		GUI.DragWindow();
		// Inside a window function the mouse position is window-local, so the test rectangle
		// starts at 0,0.
		Rect mapRect = new Rect(0,0,windowRect.width,windowRect.height);
		if(mapRect.Contains(Event.current.mousePosition))
		{
			GUIHelper.tooltip=GUI.tooltip;
		}
    }

    public GameObject GetSelectedBuilding()
    {
        if (selectIndex == -1)
            return null;
        return buttonCaps[selectIndex];
    }

    /// <summary>
    /// Searches the common, electric and active lists in that order, and the first name match wins.
    /// The copy is placed at the origin with the prefab's own rotation. With no match, it returns a
    /// new empty GameObject, never null.
    /// </summary>
    public GameObject CreatePrefab(string name)
    {
        foreach (GameObject p in commonPrefabs)
        {
            if (p.name == name)
            {
                return (GameObject)Instantiate(p, new Vector3(0, 0, 0), p.transform.rotation);
            }
        }
        foreach (GameObject p in electricPrefabs)
        {
            if (p.name == name)
            {
                return (GameObject)Instantiate(p, new Vector3(0, 0, 0), p.transform.rotation);
            }
        }
        foreach (GameObject p in activePrefabs)
        {
            if (p.name == name)
            {
                return (GameObject)Instantiate(p, new Vector3(0, 0, 0), p.transform.rotation);
            }
        }
        return new GameObject();
    }
}
