/*
 * Holds the level's building grid and turns mouse input on the plane into block placement, camera
 * control, level save and load, and networked block events. A placement goes CreateBuilding, which
 * spawns a preview from the selected prefab, then OnMouseOver, which snaps the preview to the cell
 * under the cursor through GetMousePickPlanePos and records that cell in blockX and blockZ, then
 * OnMouseDown, which plants it there and starts the next preview. Each planted Block is both
 * parented to the plane and stored in buildings at its grid coordinates, and Save, Load and the
 * RPC handlers rely on that. Most RPC handlers act only after Load has run on this instance.
 */
using UnityEngine;
using System;
/// <summary>
/// 地平线类.
/// </summary>
public class GroundPlane : MonoBehaviour
{
	/// <summary>
	/// Grid size in cells. buildings is allocated from these in Awake and Clear, and the pick and
	/// position math splits the plane into blockNumX by blockNumZ cells, with blockNumY as the
	/// stacking height.
	/// </summary>
	public int blockNumX  = 100;
	public int blockNumY  = 30;
	public int blockNumZ  = 100;
	
	/// <summary>
	/// Pitch limits in degrees, applied by Rotate to the camera's rotation.y.
	/// </summary>
	public float minRot = -89;
	public float maxRot = 89;
	public GameObject focusObj;
	public GameObject creatingBuilding;
	
	/// <summary>
	/// World size of the plane, set in Awake: x is its extent along X, and y is its extent along
	/// world Z, not its height.
	/// </summary>
	public Vector2 length;
	protected LevelMainUI levelMainUI;
	public Block[,,] buildings;
	public bool boolLoadEditLevel = false;
	private EditorCamera editorCamera;
	/// <summary>
	/// Set by Load. Every RPC handler except RPCLoad returns early until a level has been loaded
	/// here.
	/// </summary>
	private bool boolLoad;
	public int speed;
	/// <summary>
	/// True while a mouse press that started inside the rotate button has not been released. While
	/// it is true, Update rotates the camera with mouse movement.
	/// </summary>
	private bool boolPress;
	
	public Rect rect = new Rect(916, 730, 100, 34);
	public uint redTeamBuildingNum;
	public uint blueTeamBuildingNum;
	/// <summary>
	/// Cell last picked by GetMousePickPlanePos during OnMouseOver. OnMouseDown plants at this cell
	/// without picking again.
	/// </summary>
	private int blockX;
	private int blockZ;
	public void Awake()
	{
		name = "Plane";
		buildings = new Block[blockNumX,blockNumY,blockNumZ];
		
		levelMainUI = GetComponent<LevelMainUI>();
		//根据plane的size确定平面 的xy长度,用于放置建筑物
		length.x =  GetComponent<MeshFilter>().mesh.bounds.size.x*transform.lossyScale.x;
		length.y =  GetComponent<MeshFilter>().mesh.bounds.size.z*transform.lossyScale.z;
		editorCamera = GameObject.Find("/Main Camera").GetComponent<EditorCamera>();
		GetComponents<NetworkView>()[0].group = 2;
	}
	
	private void Update()
	{
		
		if (!editorCamera)
		{
			return;
		}
		//编辑器 中酷啊通过上下左右键或者鼠标中键旋转摄像机,进行观察
		Rotate(-Input.GetAxis("Horizontal"),-Input.GetAxis("Vertical"));
		// Dragging with the middle mouse button, or holding the on-screen rotate button, adds
		// mouse deltas on top of the keyboard rotation.
		if (Input.GetMouseButton(2) || boolPress)
		{
			Rotate(Input.GetAxis("Mouse X"),Input.GetAxis("Mouse Y"));
			
		}
		
	}

	/// <summary>
	/// 绕地平线旋转摄像机.
	/// </summary>
	private void Rotate(float x,float y)
	{
		// Yaw is scaled by frame time and speed, then wrapped once: -3 becomes 357, and 365
		// becomes 5.
		editorCamera.rotation.x+= Time.deltaTime*x*speed;
		if (editorCamera.rotation.x < 0)
		{
			editorCamera.rotation.x +=360;
		}
		else if (editorCamera.rotation.x > 360)
		{
			editorCamera.rotation.x -=360;
		}
		editorCamera.rotation.y+= Time.deltaTime*y*speed;
		// Pitch is clamped rather than wrapped, so with the defaults it stays within -89 to 89.
		editorCamera.rotation.y = Mathf.Min(maxRot,editorCamera.rotation.y);
		editorCamera.rotation.y = Mathf.Max(minRot,editorCamera.rotation.y);
	}
	
	private void OnGUI()
	{
		// The rotate button exists only outside the Game state.
		if(CrossScene.Instance().state == CrossScene.State.Game)
		{
			return;
		}
		GUIHelper.SetMatrix();
		
		
		
		//Event.current.mousePosition:鼠标位置
		//控制是否按下rotate按钮来指定旋转摄像机。
		if (Event.current.type == EventType.MouseUp)
		{//EventType:UnityEngine.MouseUp。。。每一个事件 按键是否有鼠标松开事件  。
			
			// Any mouse release ends the rotate drag, even one outside the button.
			boolPress = false;
		}
		if (Event.current.type == EventType.MouseDown 
			&& rect.Contains(Event.current.mousePosition))
		{
			
			boolPress = true;
		}
		//GUIButton  UnityEngine类型：创建一个点击button。
		if (GUI.Button(rect, new GUIContent(Lang.S(Lang.V.Rotate), Lang.S(Lang.V.RotateDesc))))
		{
			
			// Clicking the button restores the default view angles of 45 yaw and -45 pitch.
			editorCamera.rotation.x = 45;
			editorCamera.rotation.y = -45;
		}
		
		GUIHelper.ShowToolTip();
	}
	/// <summary>
	/// 点击地平线,处理建造建筑物的消息.
	/// </summary>
	private void OnMouseDown()
	{
		if(CrossScene.Instance().state == CrossScene.State.Game)
		{
			return;
		}

		// With a preview in hand and a free ground cell picked, a click plants the preview and
		// immediately spawns a fresh one of the still-selected prefab, so several blocks can be
		// placed in a row.
		if (creatingBuilding
			&& blockX < blockNumX && blockZ < blockNumZ
			&& !buildings[blockX,0,blockZ])
		{
			Plant((byte)blockX,0,(byte)blockZ);
			CreateBuilding();
			return;
		}
		
		//计算出点击的位置所对应的三维空间的位置
		Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayHit;
		// Otherwise the click refocuses the camera on the point hit on the plane and drops any
		// block focus.
		Physics.Raycast(ray,out rayHit );

		EditorCamera editorCamera = GameObject.Find("/Main Camera").GetComponent<EditorCamera>();
		editorCamera.focus = transform;
		editorCamera.offset = rayHit.point;
		if (Block.focusBlock)
		{
			Block.focusBlock.LoseFocus();
		}
	}
	/// <summary>
	/// Maps the cursor to the centre of the ground cell under it and stores that cell in blockX and
	/// blockZ. It returns a point at 10000 on each axis, which moves the preview far away, when the
	/// cell is past the grid's far edge or already holds a ground block.
	/// </summary>
	private Vector3 GetMousePickPlanePos()
	{
		Ray ray= Camera.main.ScreenPointToRay(Input.mousePosition);
		RaycastHit rayHit;
		Physics.Raycast(ray,out rayHit );


		Vector3 hitPos = rayHit.point-transform.position;

		float l = length.x/blockNumX;
		float w = length.y/blockNumZ;
			
		// The hit offset from the plane centre is shifted by half the plane size and divided by
		// the cell size. With length.x 200 and 100 cells, hitPos.x -99 gives (-99+100)/2 = 0.5,
		// which truncates to cell 0.
		blockX = (int)((hitPos.x +length.x/2)/l);
		blockZ =  (int)((hitPos.z +length.y/2)/w);
		if (blockX >= blockNumX
			|| blockZ >= blockNumZ )
		{
			return new Vector3(10000,10000,10000);
		}

		// Only level 0 is checked, so placement by mouse is always on the ground row.
		if (buildings[blockX,0,blockZ])
		{
			return new Vector3(10000,10000,10000);
		}

		return GetWorldPos(blockX,0,blockZ);
	}
	private void OnMouseOver()
	{


		if(CrossScene.Instance().state == CrossScene.State.Game)
		{
			return;
		}

		if (!creatingBuilding)
		{
			return;
		}
		
		creatingBuilding.transform.localPosition = GetMousePickPlanePos();
		
	}

	public void CreateBuilding()
	{
		// The preview prefab comes from the UI selection. With nothing selected, any existing
		// preview is kept.
		focusObj = levelMainUI.GetSelectedBuilding();
		if (!focusObj)
		{
			return;
		}
		//放在地面上,如果已经有正在建造的对象,先销毁掉
		if (creatingBuilding)
		{
			Destroy(creatingBuilding);
		}
		if (Block.focusBlock)
		{
			Block.focusBlock.LoseFocus();
		}
		
		// Spawned far above the scene until OnMouseOver snaps it onto the grid.
		creatingBuilding
			= (GameObject)Instantiate(focusObj,new Vector3(0,100000,0),focusObj.transform.rotation);
		creatingBuilding.name = focusObj.name;

		if (CrossScene.Instance().state == CrossScene.State.LevelEditor)
		{
			// In the editor the preview goes to Ignore Raycast, so the plane raycasts in
			// GetMousePickPlanePos and OnMouseDown pass through it. Plant switches it back.
			ChangeLayerState(creatingBuilding.transform,true);
		}


	}

	/// <summary>
	/// Sets the layer on ts, then recurses only into children that have a non-trigger collider.
	/// Other children, and everything under them, keep their layers.
	/// </summary>
	public void ChangeLayerState(Transform ts , bool ignore)
	{
		if (ignore)
		{
			ts.gameObject.layer = LayerMask.NameToLayer("Ignore Raycast");
		}
		else
		{
			ts.gameObject.layer = LayerMask.NameToLayer("Default");
		}
		for (int i = 0 ; i < ts.transform.childCount ; i++)
		{
			Transform child = ts.transform.GetChild(i);
			Collider childCollider = child.GetComponent<Collider>();
			if (childCollider && !childCollider.isTrigger)
			{
				ChangeLayerState(child,ignore);
			}

		}
	}

	/// <summary>
	/// Returns the world centre of a cell, resting on the plane's top surface plus one cell length
	/// per level of blockY. blockNumX/2 is integer division: with 100 cells over 200 units, cell 0
	/// gives (0+0.5-50)*2 = -99 relative to the plane's position.
	/// </summary>
	public Vector3 GetWorldPos(int blockX, int blockY, int blockZ)
	{
		//计算x , z  轴方向每一个block的长度
		float blockLength = length.x/blockNumX;
		float blockWidth = length.y/blockNumZ;
		//相对于地平线进行一下偏移计算
		return new Vector3(
			//偏移地平线到中点位置
				(blockX+.5f-blockNumX/2)*blockLength,
				//偏移地平线上方
				GetComponent<MeshFilter>().mesh.bounds.size.y*transform.lossyScale.y/2
				+blockLength*blockY,
				(blockZ+.5f-blockNumZ/2)*blockWidth
				)
				//向量相加：
				+ transform.position;
	
	}
	/// <summary>
	/// 清除当前地图.
	/// </summary>
	private void Clear()
	{
		// Removes the preview, every child of the Cube child and every Block child, then allocates
		// an empty grid.
		if (creatingBuilding)
		{
			Destroy(creatingBuilding);
			creatingBuilding = null;
		}
		Transform wall = transform.Find("Cube");
		foreach (Transform t in wall)
		{
			Destroy(t.gameObject);
		}
		

		for (int i = 0 ; i < transform.childCount ; i++)
		{
			if (transform.GetChild(i).GetComponent<Block>() != null)
			{
				// Deactivating first takes the block out of play at once, since Destroy only
				// removes it at the end of the frame.
				transform.GetChild(i).gameObject.SetActiveRecursively(false);
				Destroy(transform.GetChild(i).gameObject);
			}
		}
		//清空建筑物数组
		buildings = new Block[blockNumX,blockNumY,blockNumZ];
	}
	
	/// <summary>
	/// Calls Reset on every Block child, restoring broken blocks without reloading the level.
	/// </summary>
	public void Reset()
	{
		for (int i = 0 ; i < transform.childCount ; i++)
		{
			Block block = transform.GetChild(i).GetComponent<Block>();
			if (block != null)
			{
				block.Reset();
			}
		}
	}

	/// <summary>
	/// Writes a blocks node with one entry per Block child. It then writes a Nodes list with one
	/// entry per NodeOut, in GetComponentsInChildren order, holding the index of its connected
	/// NodeIn or -1.
	/// </summary>
	public void Save(BECodeLib.BECode be)
	{
		be.AddNode<string>("blocks",string.Empty);
		be.GetLastSon();
		for (int i = 0 ; i < transform.childCount ; i++)
		{
			Transform child = transform.GetChild(i);
			if (!child)
			{
				continue;
			}
			Block block = child.GetComponent<Block>();
			if (!block)
			{
				continue;
			}
			block.Save(be);
		}
		// Returns to the root, so Nodes is added as a sibling of blocks.
		be.ToParent("root");

		// NodeIn indexes are renumbered by traversal order just before writing, so the stored
		// numbers refer to that order.
		NodeIn[] nodesIn = GetComponentsInChildren<NodeIn>();
		for (int i = 0 ; i < nodesIn.Length ; i++)
		{
			nodesIn[i].index = i;
		}
		be.AddNode<string>("Nodes",string.Empty);
		be.GetLastSon();
		NodeOut[] outs = GetComponentsInChildren<NodeOut>();
		foreach (NodeOut nodeOut in outs)
		{
			if (nodeOut.pIn)
			{
				be.AddNode<int>("to",nodeOut.pIn.index);
			}
			else
			{
				be.AddNode<int>("no",-1);
			}
		}


	}
	/// <summary>
	/// Rebuilds a level. It clears the current one, creates each saved block through the UI's
	/// prefab factory by the entry's name, lets each block read its own data, then reconnects node
	/// links.
	/// </summary>
	public void Load(string filename)
	{
		boolLoad = true;
		Clear();
		BECodeLib.BECode be = new BECodeLib.BECode();
		be.Load(filename,false);
		be.FindNode("/blocks");
		for (int i = 0; i < be.GetSonNum(); i++)
		{
			be.GetSon(i);
			string name = be.GetName();
			GameObject building = levelMainUI.CreatePrefab(name);
			building.name = name;
			building.GetComponent<Block>().Load(be);
			be.ToParent("blocks");
		} 
		
		be.FindNode("/Nodes");
		// Indexes are rebuilt with the same traversal as Save. The i-th Nodes entry therefore maps
		// to outs[i], and its value to nodesIn[value], as long as children come back in the saved
		// order.
		NodeIn[] nodesIn = GetComponentsInChildren<NodeIn>();
		for (int i = 0 ; i < nodesIn.Length ; i++)
		{
			nodesIn[i].index = i;
		}
		NodeOut[] outs = GetComponentsInChildren<NodeOut>();
		for (int i = 0; i < be.GetSonNum(); i++)
		{
			be.GetSon(i);
			int index;
			be.Read<int>(out index);
			be.ToParent("Nodes");
			// A saved -1 marks an unconnected output, which is left unlinked.
			if (index >= 0)
			{
				outs[i].SetNodeIn(nodesIn[index]);
			}

		} 
		// Outside the editor, block meshes are merged after loading.
		if (CrossScene.Instance().state != CrossScene.State.LevelEditor)
		{
			BlockMeshCombiner.Combine(gameObject);
		}
	}

	/// <summary>
	/// Places the current preview at the cell, parents it to the plane, gives its Block the grid
	/// coordinates, plants it and records it in buildings. An occupied cell leaves everything
	/// unchanged.
	/// </summary>
	public void Plant(byte blockX,byte blockY,byte blockZ)
	{
		
		if (buildings[blockX,blockY,blockZ])
		{
			return;
		}
		//重新为建造中对象赋值位置
		creatingBuilding.transform.position
			= GetWorldPos(blockX,blockY,blockZ);
		creatingBuilding.transform.parent = transform;
		Block block = creatingBuilding.transform.GetComponent<Block>();
		block.posX = blockX;
		block.posZ = blockZ;
		block.posY = blockY;
		block.Plant();

		if (CrossScene.Instance().state == CrossScene.State.LevelEditor)
		{
			ChangeLayerState(creatingBuilding.transform,false);
		}
		//把块保存到 建筑物数组中
		buildings[blockX,blockY,blockZ] = block;
		// Clearing both fields ends the placement. OnMouseDown then makes the next preview from
		// the UI selection.
		creatingBuilding = null;
		focusObj = null;
	}
	/// <summary>
	/// The network handlers locate their target block by grid coordinates, so sender and receiver
	/// need the same layout loaded.
	/// </summary>
	[RPC]
	private void RPCStoneBlockBreak(int posX , int posY , int posZ)
	{
		if (!boolLoad)
		{
			return;
		}
		StoneBlock block = buildings[posX,posY,posZ] as StoneBlock;
		block.Break();
	}

	[RPC]
	private void RPCTrapBlock(int posX , int posY , int posZ)
	{
		if (!boolLoad)
		{
			return;
		}
		TrapBlock block = buildings[posX,posY,posZ] as TrapBlock;
		block.blade.Damage();
	}

	[RPC]
	private void RPCPressButton(int posX , int posY , int posZ,int index)
	{
		if (!boolLoad)
		{
			return;
		}
		ButtonBlock block = buildings[posX,posY,posZ] as ButtonBlock;
		// Press and Release are called directly rather than through the mouse handlers, so the
		// event is not sent on again.
		block.buttons[index].Press();
	}
	[RPC]
	private void RPCReleaseButton(int posX , int posY , int posZ,int index)
	{
		if (!boolLoad)
		{
			return;
		}
		ButtonBlock block = buildings[posX,posY,posZ] as ButtonBlock;
		block.buttons[index].Release();
	}

	[RPC]
	private void RPCPressSwitch( int posX , int posY , int posZ)
	{
		if (!boolLoad)
		{
			return;
		}
		SwitchBlock block = buildings[posX,posY,posZ] as SwitchBlock;
		block.button.Press();
	}
	[RPC]
	private void RPCTriggerNum( int posX , int posY , int posZ , int num)
	{
		if (!boolLoad)
		{
			return;
		}
		TriggerBlock block = buildings[posX,posY,posZ] as TriggerBlock;
		block.NetChangeNum(num);
	}

	[RPC]
	private void RPCHealthPickup(int posX , int posY , int posZ)
	{
		if (!boolLoad)
		{
			return;
		}
		GeneratorBlock block = buildings[posX,posY,posZ] as GeneratorBlock;
		if (!block)
		{
			return;
		}
		// Both pickup handlers stop quietly when the cell is not a generator block or when its
		// pickup child lacks the component.
		HealthPickup pickup = block.obj.transform.Find("pickup").GetComponent<HealthPickup>();
		if (!pickup)
		{
			return;
		}
		pickup.Pick();
	}

	[RPC]
	private void RPCEnergyPickup(int posX , int posY , int posZ)
	{
		if (!boolLoad)
		{
			return;
		}
		GeneratorBlock block = buildings[posX,posY,posZ] as GeneratorBlock;
		if (!block)
		{
			return;
		}
		EnergyPickup pickup = block.obj.transform.Find("pickup").GetComponent<EnergyPickup>();
		if (!pickup)
		{
			return;
		}
		pickup.Pick();
	}

	/// <summary>
	/// File path from the last RPCLoad, kept so OnGetFile can load it once a download completes.
	/// </summary>
	private string file;
	[RPC]
	private void RPCLoad(string file)
	{
		// A client that lacks the map file asks the host for it and loads it later in OnGetFile. A
		// host without the file only logs an error.
		this.file = file;
		if (!System.IO.File.Exists(file))
		{
			if (Network.isClient)
			{
				GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(
					Lang.S(Lang.V.DownloadMap)+ ":"+MD5Helper.Instance().GetShortName(file),Color.white);
				GameObject.Find("Main Camera").GetComponent<TransferManager>().WantFileFromHost(file,OnGetFile);
			}
			else
			{
				Debug.LogError("Host cant find file:"+file);
			}
		}
		else
		{
			Load(file);
		}
	}

	[RPC]
	private void RPCReset()
	{
		if (!boolLoad)
		{
			return;
		}
		Reset();

	}
	/// <summary>
	/// Download callback: announces completion in chat, then loads the stored path.
	/// </summary>
	private void OnGetFile(NetworkPlayer p)
	{
		
		GameObject.Find("Main Camera").GetComponent<Chat>().AddMessage(
			Lang.S(Lang.V.DownloadMapOK),Color.white);
		Load(file);
	}

}
