using UnityEngine;
using Xunit;

public class RobotEditorTests
{
	[Fact]
	public void RobotTypeOpensEditorWithTankBodyAndGoesBack()
	{
		Host.Start("RobotType");
		Assert.Contains("scene ManEditor", Host.Do("click Next"));
		GameObject body = GameObject.Find("/Body");
		Assert.NotNull(body.GetComponent<BodyState>());
		Assert.NotNull(GameObject.Find("/Body/Shoulder").GetComponent<ShoulderObj>());
		Host.Restart("RobotType");
		Assert.Contains("scene mainmenu", Host.Do("click Back"));
	}

	// Takes a part from the rack and attaches it where the mouse is on the part under it.
	public static GameObject Attach(string part, string onto)
	{
		Host.Do("mouse Building/Weapon Racks/tank(Clone)/" + part, "press", "up", "mouse " + onto, "press", "up");
		return GameObject.Find(onto + "/" + part);
	}

	[Fact]
	public void PartsAttachJoinAndDeleteWithTheirPoints()
	{
		Host.Start("ManEditor");
		MainUI ui = GameObject.Find("/Main Camera").GetComponent<MainUI>();
		GameObject sword = Attach("Sword", "/Body/Shoulder");
		int cost = sword.GetComponent<BasicObj>().points;
		Assert.True(cost > 0);
		Assert.Equal(100 - cost, ui.points);
		Assert.Equal(GameObject.Find("/Body/Shoulder").transform, sword.GetComponent<AttachObj>().parent);
		Host.Do("click Add joint");
		Assert.NotNull(sword.GetComponent<Rotator>());
		Host.Do("click Remove joint");
		Assert.Null(sword.GetComponent<Rotator>());

		GameObject cannon = Attach("Cannon", "/Body/Shoulder/Sword");
		Host.Do("click Mouse1", "key F");
		Assert.Equal(KeyCode.F, cannon.GetComponent<Weapon>().keyCode);
		Host.Do("click Delete");
		Assert.True(cannon == null);
		Host.Do("mouse Body/Shoulder", "press", "up", "mouse Building/Weapon Racks/tank(Clone)/Sword", "press", "up", "press 1", "up 1");
		Assert.Equal(100 - cost, ui.points);
		Host.Do("mouse Body/Shoulder", "press", "up", "click Delete");
		Assert.Equal(100, ui.points);

		ui.points = -1;
		Assert.Contains("Box \"Not enough points\"", Host.Do("click Save", "gui"));
	}
}
