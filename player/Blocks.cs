// The level scenes, the game plane and the block prefabs, built in code with blank placeholder art. Inspector data only.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class Scenes
{
	static void LevelEditor(Type ui)
	{
		// Camera adds and fills every listed component, Off then disables just the two dialogs,
		// and LevelCamera needs the EditorCamera that Camera added, so the calls nest in this
		// order.
		LevelCamera(Off(Camera(ui, typeof(EditorCamera), typeof(FileDlg), typeof(QuestionDlg)), typeof(FileDlg), typeof(QuestionDlg)));
		Icons();
		GamePlane();
	}

	static void LevelSelect()
	{
		LevelCamera(Off(Camera(typeof(SelectLevelUI), typeof(DifficultDlg), typeof(FileDlg), typeof(EditorCamera)),
			typeof(DifficultDlg), typeof(FileDlg)));
		Icons();
		GamePlane();
	}

	// Looks down on the plane from 60 away, where EditorCamera settles.
	static void LevelCamera(GameObject cam)
	{
		EditorCam(cam, 60);
		cam.GetComponent<EditorCamera>().rotation = new Vector2(0, -60);
		// Rotating (0, 0, 60) by -60 degrees about x gives about (0, 51.96, 30), which is 60 from
		// the origin, high above the plane and toward +z.
		cam.transform.position = Quaternion.AngleAxis(-60, Vector3.right) * new Vector3(0, 0, 60);
		cam.transform.rotation = Quaternion.LookRotation(-cam.transform.position);
	}

	/// <summary>
	/// Each call builds a whole new plane and new copies of every block prefab before the plane
	/// becomes a prefab.
	/// </summary>
	public static GameObject PlanePrefab()
	{
		return Runtime.MakePrefab(GamePlane());
	}

	// The plane: a box 200 x 1 x 200 (unscaled), so its 100 x 100 cells are 2 wide; child Cube holds the combined walls.
	static GameObject GamePlane()
	{
		GameObject plane = Make("Plane", null, typeof(MeshFilter), typeof(MeshRenderer), typeof(GroundPlane), typeof(LevelMainUI),
			typeof(NetworkView), typeof(NetworkView));
		// CubeOf scales the unit cube's vertices, so the corner (0.5, 0.5, 0.5) lands at (100,
		// 0.5, 100) while the transform keeps scale one.
		plane.GetComponent<MeshFilter>().sharedMesh = CubeOf("Plane", new Vector3(200, 1, 200), Vector3.zero);
		plane.renderer.material = new Material(Shader.Find("Diffuse"));
		plane.AddComponent<BoxCollider>();
		plane.GetComponent<GroundPlane>().speed = 60;
		Make("Cube", plane.transform);
		LevelMainUI ui = (LevelMainUI)Fill(plane.GetComponent<LevelMainUI>());
		// The half-size loose piece is shared by the stone block and the plain light block; the
		// search light gets none.
		GameObject piece = Box("StonePiece", null, Vector3.zero, Vector3.one * 0.5f, typeof(Rigidbody), typeof(Piece));
		Runtime.MakePrefab(piece);

		ui.commonPrefabs = new List<GameObject>();
		GameObject stone = NewBlock("Stone", typeof(StoneBlock), typeof(BlockUI), Lang.V.Block_Stone);
		stone.GetComponent<StoneBlock>().piecePrefab = piece;
		ui.commonPrefabs.Add(stone);
		ui.commonPrefabs.Add(NewBlock("Wall", typeof(Block), typeof(BlockUI), Lang.V.Block_Wall));
		ui.commonPrefabs.Add(LightParts(NewBlock("Light", typeof(LightBlock), typeof(LightBlockUI), Lang.V.Block_Light), piece));
		GameObject search = NewBlock("SearchLight", typeof(SearchLightBlock), typeof(SearchLightUI), Lang.V.Block_SearchLight);
		// BlockMesh(true) moves the 2-wide cube by (0, 0, 1), so it spans z 0 to 2 and the
		// collider centre (0, 0, 1) matches it.
		search.GetComponent<MeshFilter>().sharedMesh = BlockMesh(true);
		search.GetComponent<BoxCollider>().center = new Vector3(0, 0, 1);
		// Turning -90 about x points local +z straight up, so the search light stands on its pivot
		// face like the upright blocks.
		search.transform.rotation = Quaternion.Euler(-90, 0, 0);
		ui.commonPrefabs.Add(LightParts(search, null));
		GameObject color = NewBlock("Color", typeof(ColorBlock), typeof(ColorBlockUI), Lang.V.Block_Color);
		color.renderer.sharedMaterial.mainTexture = color.GetComponent<ColorBlockUI>().tex;
		color.GetComponent<ColorBlockUI>().tex.name = "palette";
		ui.commonPrefabs.Add(color);

		ui.electricPrefabs = new List<GameObject>();
		GameObject power = NewBlock("Power", typeof(PowerElectric), typeof(PowerElectricUI), Lang.V.Block_Power);
		power.GetComponent<PowerElectric>().node = Node<NodeOut>(power, "node", 0, 1);
		ui.electricPrefabs.Add(power);
		GameObject add = NewBlock("Add", typeof(AddElectric), typeof(AddElectricUI), Lang.V.Block_Add);
		AddElectric ae = add.GetComponent<AddElectric>();
		// The four inputs and the output share one row of five: x = -0.8 + 1.6 * i / 4 gives -0.8,
		// -0.4, 0 and 0.4, and the output at index 4 gets 0.8.
		for (int i = 0; i < 4; i++)
		{
			// This writes into ae.nodes, so AddElectric must already hold an array of at least
			// four when the component is added.
			ae.nodes[i] = Node<NodeIn>(add, "in" + i, i, 5);
		}
		ae.pOut = Node<NodeOut>(add, "out", 4, 5);
		ui.electricPrefabs.Add(add);
		GameObject gravity = NewBlock("Gravity", typeof(GravityElectric), typeof(GravityElectricUI), Lang.V.Block_Gravity);
		GravityElectric ge = gravity.GetComponent<GravityElectric>();
		ge.nodeIn = Node<NodeIn>(gravity, "in", 0, 1);
		ge.nodeIn.defaultI = 1;
		ui.electricPrefabs.Add(gravity);
		GameObject threshold = NewBlock("Threshold", typeof(ThresholdElectric), typeof(ThresholdElectricUI), Lang.V.Block_Threshold);
		threshold.GetComponent<ThresholdElectric>().pIn = Node<NodeIn>(threshold, "in", 0, 2);
		threshold.GetComponent<ThresholdElectric>().pOut = Node<NodeOut>(threshold, "out", 1, 2);
		ui.electricPrefabs.Add(threshold);
		GameObject timer = NewBlock("Timer", typeof(TimeElectric), typeof(TimeElectricUI), Lang.V.Block_Timer);
		timer.GetComponent<TimeElectric>().pOut = Node<NodeOut>(timer, "out", 0, 1);
		ui.electricPrefabs.Add(timer);
		GameObject print = NewBlock("Print", typeof(PrintElectric), typeof(PrintElectricUI), Lang.V.Block_Print);
		print.GetComponent<PrintElectric>().pIn = Node<NodeIn>(print, "in", 0, 1);
		ui.electricPrefabs.Add(print);
		// the laser's LineRenderer is the block's renderer; its box is a child
		GameObject lazer = Make("Lazer", null, typeof(LineRenderer), typeof(BoxCollider));
		// Centre (0, 1, 0) with size 2 spans y 0 to 2, the same space BlockMesh(false) gives the
		// other blocks.
		lazer.GetComponent<BoxCollider>().center = new Vector3(0, 1, 0);
		lazer.GetComponent<BoxCollider>().size = Vector3.one * 2;
		Body(lazer, "Lazer", typeof(LazerBlock), typeof(BlockUI), Lang.V.Block_Lazer);
		lazer.GetComponent<LineRenderer>().enabled = false;
		// The unit cube scaled 2 and raised 1 fills that same 0 to 2 span, so what is drawn
		// matches the collider.
		Visual("body", lazer.transform, new Vector3(0, 1, 0), Vector3.one * 2);
		lazer.GetComponent<LazerBlock>().pIn = Node<NodeIn>(lazer, "in", 0, 2);
		lazer.GetComponent<LazerBlock>().pOut = Node<NodeOut>(lazer, "out", 1, 2);
		ui.electricPrefabs.Add(lazer);

		ui.activePrefabs = new List<GameObject>();
		GameObject sw = NewBlock("Switch", typeof(SwitchBlock), typeof(SwitchBlockUI), Lang.V.Block_Switch);
		SwitchBlock sb = sw.GetComponent<SwitchBlock>();
		sb.pIn = Node<NodeIn>(sw, "in", 0, 2);
		sb.pOut = Node<NodeOut>(sw, "out", 1, 2);
		// The block spans z -1 to 1, so a 0.2-deep button centred at z 1.1 sits from 1.0 to 1.2,
		// just on the front face.
		sb.button = Box("button", sw.transform, new Vector3(0, 1, 1.1f), new Vector3(0.6f, 0.6f, 0.2f), typeof(SwitchButton))
			.GetComponent<SwitchButton>();
		ui.activePrefabs.Add(sw);
		GameObject button = NewBlock("Button", typeof(ButtonBlock), typeof(BlockUI), Lang.V.Block_Button);
		button.GetComponent<ButtonBlock>().pOut = Node<NodeOut>(button, "out", 0, 1);
		button.GetComponent<ButtonBlock>().buttons = Buttons(button, 1);
		ui.activePrefabs.Add(button);
		GameObject joy = NewBlock("JoyStick", typeof(JoyStick), typeof(BlockUI), Lang.V.Block_JoyStick);
		JoyStick js = joy.GetComponent<JoyStick>();
		js.verticalNode = Node<NodeOut>(joy, "vertical", 0, 4);
		js.horizontalNode = Node<NodeOut>(joy, "horizontal", 1, 4);
		js.aNode = Node<NodeOut>(joy, "a", 2, 4);
		js.bNode = Node<NodeOut>(joy, "b", 3, 4);
		js.buttons = Buttons(joy, 6);
		ui.activePrefabs.Add(joy);
		GameObject radar = NewBlock("Radar", typeof(TriggerBlock), typeof(RadarBlockUI), Lang.V.Block_Radar);
		radar.GetComponent<BoxCollider>().isTrigger = true;
		radar.GetComponent<TriggerBlock>().pOut = Node<NodeOut>(radar, "out", 0, 1);
		Visual("Sphere", radar.transform, new Vector3(0, 1, 0), Vector3.one * 3).renderer.enabled = false;
		ui.activePrefabs.Add(radar);
		ui.activePrefabs.Add(Generator("HealthGenerator", typeof(HealthPickup), Lang.V.Block_HealthGenerator));
		ui.activePrefabs.Add(Generator("EnergyGenerator", typeof(EnergyPickup), Lang.V.Block_EnergyGenerator));
		GameObject trap = NewBlock("Trap", typeof(TrapBlock), typeof(BlockUI), Lang.V.Block_Trap);
		trap.GetComponent<BoxCollider>().isTrigger = true;
		GameObject blade = Visual("Blade", trap.transform, new Vector3(0, 0.2f, 0), new Vector3(1.8f, 0.1f, 0.2f),
			typeof(Blade), typeof(Animation), typeof(AudioSource));
		AnimationClip strike = new AnimationClip();
		strike.length = 0.5f;
		blade.animation.AddClip(strike, "strike");
		blade.animation.clip = strike;
		trap.GetComponent<TrapBlock>().blade = blade.GetComponent<Blade>();
		ui.activePrefabs.Add(trap);
		ui.activePrefabs.Add(NewBlock("BlueBirth", typeof(BirthBlock), typeof(BlockUI), Lang.V.Block_BlueBirth));
		GameObject red = NewBlock("RedBirth", typeof(BirthBlock), typeof(BlockUI), Lang.V.Block_RedBirth);
		red.GetComponent<BirthBlock>().team = Team.Red;
		ui.activePrefabs.Add(red);
		ui.activePrefabs.Add(NewBlock("AIRobot", typeof(AIRobotBlock), typeof(AIRobotBlockUI), Lang.V.Block_AIRobot));

		// Prefabs are made last, after every node, light, button and field above is in place on
		// each block.
		foreach (List<GameObject> list in new List<GameObject>[] { ui.commonPrefabs, ui.electricPrefabs, ui.activePrefabs })
		{
			list.ForEach(p => Runtime.MakePrefab(p));
		}
		return plane;
	}

	// A block one cell big, standing on its pivot: mesh, renderer, box collider, its class and its window (disabled).
	static GameObject NewBlock(string name, Type cls, Type ui, Lang.V desc)
	{
		GameObject go = Make(name, null);
		go.AddComponent<MeshFilter>().sharedMesh = BlockMesh(false);
		go.AddComponent<MeshRenderer>().material = new Material(Shader.Find("Diffuse"));
		go.AddComponent<BoxCollider>();
		return Body(go, name, cls, ui, desc);
	}

	static GameObject Body(GameObject go, string name, Type cls, Type ui, Lang.V desc)
	{
		// cls must be a Block type or the cast throws; ui must be a Behaviour, since Off casts it
		// to disable it.
		Block b = (Block)go.AddComponent(cls);
		b.descEnum = desc;
		b.logo = Tex();
		b.logo.name = name;
		Fill(go.AddComponent(ui));
		return Off(go, ui);
	}

	/// <summary>
	/// Slot 0 caches the upright mesh and slot 1 the zUp one; each is built on first use.
	/// </summary>
	static Mesh[] blockMeshes = new Mesh[2];
	// The cube two wide with its pivot at the bottom face (zUp: at the -z face, for a block turned -90 about x).
	static Mesh BlockMesh(bool zUp)
	{
		int k = zUp ? 1 : 0;
		if (!blockMeshes[k])
		{
			// With size 2 and offset up, vertex y runs from -1 + 1 = 0 to 1 + 1 = 2, so the pivot
			// sits on the bottom face.
			blockMeshes[k] = CubeOf("Block", Vector3.one * 2, zUp ? Vector3.forward : Vector3.up);
		}
		return blockMeshes[k];
	}

	// The blank cube of that size, moved by offset, with the cube's tangents (BlockMeshCombiner reads them).
	static Mesh CubeOf(string name, Vector3 size, Vector3 offset)
	{
		Mesh cube = CubeMesh();
		Vector3[] v = cube.vertices;
		for (int i = 0; i < v.Length; i++)
		{
			// Scale first, then shift: (0.5, -0.5, 0.5) with size 2 and offset up becomes (1, 0,
			// 1).
			v[i] = Vector3.Scale(v[i], size) + offset;
		}
		Mesh m = new Mesh();
		m.name = name;
		m.vertices = v;
		m.uv = cube.uv;
		// Scaling only along the axes leaves the cube's axis-aligned tangents pointing the same
		// way, so they are copied as they are.
		m.tangents = cube.tangents;
		m.triangles = cube.triangles;
		m.RecalculateNormals();
		m.RecalculateBounds();
		return m;
	}

	// An electric node, the i-th of n in a row on the back of the block's top, with a collider to be clicked for wiring;
	// an output draws its wire with a LineRenderer.
	static T Node<T>(GameObject block, string name, int i, int n) where T : ElectricNode
	{
		// With n = 3 and i = 1, x = -0.8 + 1.6 * 1 / 2 = 0; n = 1 puts the single node at x 0 and
		// avoids dividing by zero, while y 2.2 is just above the 2-high top and z -0.6 is toward
		// the back.
		Vector3 pos = new Vector3(n > 1 ? -0.8f + 1.6f * i / (n - 1) : 0, 2.2f, -0.6f);
		// Under the search light's -90 turn about x, local (x, 0.6, 2.2) lands at world (x, 2.2,
		// -0.6), the same spot as on an upright block; this works only if SearchLightBlock is
		// already on the block.
		if (block.GetComponent<SearchLightBlock>())
		{
			pos = new Vector3(pos.x, 0.6f, 2.2f);
		}
		GameObject go = Make(name, block.transform, typeof(MeshFilter));
		go.GetComponent<MeshFilter>().sharedMesh = CubeMesh();
		go.transform.localPosition = pos;
		go.transform.localScale = Vector3.one * 0.4f;
		go.AddComponent(typeof(T) == typeof(NodeOut) ? typeof(LineRenderer) : typeof(MeshRenderer));
		go.AddComponent<BoxCollider>();
		return go.AddComponent<T>();
	}

	// The light child (lightObj) and the colour inputs, white by default.
	static GameObject LightParts(GameObject go, GameObject piece)
	{
		// go must carry a LightBlock, or lb is null and the next line throws.
		LightBlock lb = go.GetComponent<LightBlock>();
		lb.piecePrefab = piece;
		GameObject light = Make("Light", go.transform, typeof(Light));
		// (0, 0, 2.5) on the turned search light ends up 2.5 above it, as (0, 2.5, 0) does on the
		// upright light.
		light.transform.localPosition = go.GetComponent<SearchLightBlock>() ? new Vector3(0, 0, 2.5f) : new Vector3(0, 2.5f, 0);
		lb.lightObj = light.light;
		// R, G and B sit at x -0.8, 0 and 0.8 and all start at 1.
		lb.nodeR = Node<NodeIn>(go, "R", 0, 3);
		lb.nodeG = Node<NodeIn>(go, "G", 1, 3);
		lb.nodeB = Node<NodeIn>(go, "B", 2, 3);
		lb.nodeR.defaultI = lb.nodeG.defaultI = lb.nodeB.defaultI = 1;
		return go;
	}

	// PressButtons on the block's front, their indexes in order.
	static PressButton[] Buttons(GameObject block, int n)
	{
		PressButton[] buttons = new PressButton[n];
		for (int i = 0; i < n; i++)
		{
			// y 1 is mid-height and z 1.1 just past the front face; a single button sits at x 0.
			Vector3 pos = new Vector3(n > 1 ? -0.75f + 0.3f * i : 0, 1, 1.1f);
			buttons[i] = Box("button" + i, block.transform, pos, new Vector3(0.25f, 0.25f, 0.2f), typeof(PressButton))
				.GetComponent<PressButton>();
			buttons[i].index = i;
		}
		return buttons;
	}

	// A generator and the holder it copies: child "pickup" with the pickup, a trigger out of the mouse's way.
	static GameObject Generator(string name, Type pickup, Lang.V desc)
	{
		GameObject go = NewBlock(name, typeof(GeneratorBlock), typeof(BlockUI), desc);
		// The holder is a separate root object, not a child of the block, and becomes the
		// generator's pickupPrefab.
		GameObject holder = Make(name + "Pickup", null);
		// The 0.8 pickup centred at y 2.6 spans 2.2 to 3.0, clear of the block's top at 2.
		GameObject p = Box("pickup", holder.transform, new Vector3(0, 2.6f, 0), Vector3.one * 0.8f, pickup);
		p.layer = 2;
		p.collider.isTrigger = true;
		go.GetComponent<GeneratorBlock>().pickupPrefab = Runtime.MakePrefab(holder);
		return go;
	}
}
