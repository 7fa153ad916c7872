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
}
