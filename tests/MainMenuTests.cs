/*
 * Main-menu tests through Host. The player's name, net area and language are set by clicks and
 * checked again after a Restart in the same folder. Each menu button is followed to its scene, and
 * BECode's tree format is saved and read back. The area is also read straight from gamesave.be,
 * where its /netarea node must hold the enum's int value.
 */
using System.IO;
using BECodeLib;
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	[Fact]
	public void NameIsStoredAndShownAfterRestart()
	{
		Host.Start("mainmenu");
		Host.Do("click Change name", "type Robo", "click OK");
		Assert.Contains("\"Robo\"", Host.Gui());
		Host.Restart("mainmenu");
		Assert.Contains("TextField \"Robo\"", Host.Gui());
		// Neither an empty name nor a 26-letter one is kept: yourName is Player after each.
		Host.Do("click Change name", "type ", "click OK");
		Assert.Equal("Player", CrossScene.Instance().yourName);
		Host.Do("click Change name", "type abcdefghijklmnopqrstuvwxyz", "click OK");
		Assert.Equal("Player", CrossScene.Instance().yourName);
	}

	[Fact]
	public void NetAreaIsStoredAndMultiGameAsksWhileUnknown()
	{
		Host.Start("mainmenu");
		Host.Do("click Change name", "type Robo", "click OK", "click Multi game");
		// While the area is unknown, Multi game opens the Net area window.
		Assert.Contains("[Net area]", Host.Gui());
		Host.Do("click Unknown 2", "click China Telecom", "click OK");
		Assert.Equal(Lang.V.CN_TELECOM, CrossScene.Instance().area);
		BECode be = new BECode();
		// The chosen area is written to gamesave.be in the game folder, as an int under /netarea.
		be.Load("gamesave.be", false);
		int area;
		be.FindNode("/netarea");
		be.Read(out area);
		Assert.Equal((int)Lang.V.CN_TELECOM, area);
		Assert.Contains("TextField \"China Telecom\"", Host.Gui());
	}

	[Fact]
	public void LanguageSwitchesAndHoldsAtNextStart()
	{
		Host.Start("mainmenu");
		Assert.Contains("\"Single game\"", Host.Gui());
		Host.Do("click Language");
		string gui = Host.Gui();
		// One click swaps the shown labels away from English, and the choice holds through
		// Restart.
		Assert.DoesNotContain("Single game", gui);
		Assert.Contains(Lang.S(Lang.V.single_game), gui);
		Host.Restart("mainmenu");
		Assert.Equal(Lang.LanguageType.Chinese_Simplified, Lang.Instance().type);
		Host.Do("click " + Lang.S(Lang.V.Language));
		Assert.Contains("\"Single game\"", Host.Gui());
	}

	[Fact]
	public void MenuButtonsReachTheirScenes()
	{
		Host.Start("mainmenu");
		Assert.Contains("scene RobotType", Host.Do("click Robot editor"));
		Host.Restart("mainmenu");
		Assert.Contains("scene NetLevelEditor", Host.Do("click Level editor"));
		Host.Restart("mainmenu");
		Assert.Contains("scene RobotSelect", Host.Do("click Single game"));
		// A single game runs as a server that is not online.
		Assert.True(CrossScene.Instance().isServer);
		Assert.False(CrossScene.Instance().boolOnline);
		Host.Restart("mainmenu");
		// With no name set, Multi game opens the Change name window. Once a name and an area are
		// set, it goes on to RobotSelect.
		Assert.Contains("[Change name]", Host.Do("click Multi game", "gui"));
		Host.Do("click Change name", "type Robo", "click OK");
		Host.Do("click Multi game", "click Unknown 2", "click Other area", "click OK");
		Assert.Contains("scene RobotSelect", Host.Do("click Multi game"));
		Host.Restart("mainmenu");
		// Quit prints quit instead of naming a scene.
		Assert.Contains("quit", Host.Do("click Quit"));
	}

	[Fact]
	public void SaveFormatKeepsTreeAndCursorRules()
	{
		CrossScene.Instance();
		BECode be = new BECode();
		// The nine nodes added after root become root's sons, as GetSonNum shows after loading.
		// GetLastSon steps into q to add child and then into child, and ToParent climbs by name
		// back to q and then to root.
		be.AddNode("root", "r");
		be.AddNode("f", 1.5f);
		be.AddNode("b", (byte)7);
		be.AddNode("u", (ushort)300);
		be.AddNode("i", -4);
		be.AddNode("t", true);
		be.AddNode("s", "text");
		be.AddNode("v", new Vector3(1, 2, 3));
		be.AddNode("bytes", new byte[] { 1, 2, 3 });
		be.AddNode("q", new Quaternion(0, 1, 0, 0));
		be.GetLastSon();
		be.AddNode("child", 9);
		be.GetLastSon();
		be.ToParent("q");
		Assert.Equal("q", be.GetName());
		be.ToParent("root");
		// A missing son gives null and leaves the cursor on root.
		Assert.Null(be.GetSon("missing"));
		Assert.Equal("root", be.GetName());
		string file = Path.Combine(Path.GetTempPath(), "format-" + System.Guid.NewGuid().ToString("N"));
		be.Save(file, false);

		BECode back = new BECode();
		back.Load(File.ReadAllBytes(file));
		Assert.Equal(9, back.GetSonNum());
		float f; byte b; ushort u; int i; bool t; string s; Vector3 v; byte[] bytes; int child;
		back.FindNode("/f"); back.Read(out f);
		back.FindNode("/b"); back.Read(out b);
		back.FindNode("/u"); back.Read(out u);
		back.FindNode("/i"); back.Read(out i);
		back.FindNode("/t"); back.Read(out t);
		back.FindNode("/s"); back.Read(out s);
		back.FindNode("/v"); back.Read(out v);
		back.FindNode("/bytes"); back.Read(out bytes);
		back.FindNode("/q/child"); back.Read(out child);
		// The quaternion is written but not read back. Every other value comes back with its own
		// type.
		Assert.Equal(new object[] { 1.5f, (byte)7, (ushort)300, -4, true, "text", new Vector3(1, 2, 3), 9 },
			new object[] { f, b, u, i, t, s, v, child });
		Assert.Equal(new byte[] { 1, 2, 3 }, bytes);
		// A failed FindNode gives null and leaves the cursor on the last node found, child.
		Assert.Null(back.FindNode("/q/none"));
		Assert.Equal("child", back.GetName());
	}
}
