/*
 * Level-editor tests driven through Host. Blocks are picked by category button and tooltip and
 * planted at screen points. They are then selected and removed by clicks, wired node to node, set
 * by sliders and palettes, and saved to and loaded from levels/. Plant and Wired are the shared
 * steps, and category buttons are clicked by their own text.
 */
using UnityEngine;
using Xunit;

public class LevelEditorTests
{
	// Picks a block by its category and tooltip and plants it on the cell under the screen point.
	static void Plant(string category, string block, string x, string y)
	{
		Host.Do("click " + category, "click " + block, "mouse " + x + " " + y, "frames 2", "press", "up");
	}

	static void Wired()
	{
		Plant("普通", Lang.S(Lang.V.Block_Light), "512", "384");
		Plant("电路", Lang.S(Lang.V.Block_Power), "560", "384");
		// The mouse command also takes an object path: a click on the power's node and then on the
		// light's R terminal joins the two.
		Host.Do("mouse /Plane/Power/node", "press", "up", "mouse /Plane/Light/R", "press", "up");
	}

	[Fact]
	public void BlocksPlantOnCellsTakeSettingsAndWires()
	{
		Host.Start("NetLevelEditor");
		GroundPlane plane = GameObject.Find("/Plane").GetComponent<GroundPlane>();
		Plant("普通", Lang.S(Lang.V.Block_Light), "512", "384");
		Block light = GameObject.Find("/Plane/Light").GetComponent<Block>();
		// A planted block sits in the plane's buildings grid at its own posX, row 0 and posZ.
		Assert.Same(light, plane.buildings[light.posX, 0, light.posZ]);
		Plant("普通", Lang.S(Lang.V.Block_Light), "512", "384");
		Host.Do("press 1", "up 1");
		// After a second plant on the same cell and a button-1 click, only one light exists.
		Assert.Single(Object.FindObjectsOfType(typeof(LightBlock)));
		Host.Do("mouse /Plane/Light", "press", "up");
		Assert.True(light.GetComponent<LightBlockUI>().enabled);
		Host.Do("press 1", "up 1");
		// With the light selected, a button-1 click removes it.
		Assert.Null(GameObject.Find("/Plane/Light"));

		Wired();
		Host.Do("mouse /Plane/Power", "press", "up", "slide 1 0.5");
		// The power's slider at 0.5 gives the wired light a red of 0.5, checked to three decimals.
		Assert.Equal(0.5f, GameObject.Find("/Plane/Light").GetComponent<LightBlock>().lightObj.color.r, 3);

		Plant("普通", Lang.S(Lang.V.Block_Color), "608", "384");
		Host.Do("mouse /Plane/Color", "press", "up", "click palette");
		// The palette click sets the block's first uv to 0.5, 0.5.
		Assert.Equal(new Vector2(0.5f, 0.5f), GameObject.Find("/Plane/Color").GetComponent<MeshFilter>().mesh.uv[0]);
		// the block in hand is planted after another category is opened; none of that category is taken up with it
		Plant("普通", Lang.S(Lang.V.Block_Wall), "656", "384");
		Host.Do("click 互动", "mouse 704 384", "frames 2", "press", "up");
		Assert.Null(plane.creatingBuilding);
	}

	[Fact]
	public void SavedLevelLoadsBackWithSettingsAndWiring()
	{
		Host.Start("NetLevelEditor");
		Wired();
		Host.Do("mouse /Plane/Power", "press", "up", "slide 1 0.5", "click Save", "type lv", "click OK");
		Assert.Single(System.IO.Directory.GetFiles("levels"));

		Host.Restart("NetLevelEditor");
		Host.Do("click Load", "click lv", "click OK");
		PowerElectric power = GameObject.Find("/Plane/Power").GetComponent<PowerElectric>();
		Assert.Equal(0.5f, power.node.I, 3);
		// Loading restores both the slider's 0.5 and the wire, so the power node's pIn is the
		// light's R node.
		Assert.Same(GameObject.Find("/Plane/Light").GetComponent<LightBlock>().nodeR, power.node.pIn);

		Host.Restart("LevelEditor");
		// The LevelEditor scene shows no Save before a block is planted. After a red birth block
		// is planted, Save writes levels/red.besharp.
		Assert.DoesNotContain("\"Save\"", Host.Gui());
		Plant("互动", Lang.S(Lang.V.Block_RedBirth), "512", "384");
		Host.Do("click Save", "type red", "click OK");
		Assert.True(System.IO.File.Exists("levels/red.besharp"));
	}
}
