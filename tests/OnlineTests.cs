/*
 * Online tests through Host. HostRoomAndReturnToHall saves an empty robot and level and sets a
 * name and area. It then makes a room, plays it as server and returns to the hall. The tests then
 * check the hall's room list and joining that room as a client.
 */
using UnityEngine;
using Xunit;

public class OnlineTests
{
	// A saved robot and level, a name and an area; then Multi game reaches the hall, a room is made
	// (players kept within 2..64, map from LevelSelect), played as server and left back to the hall.
	static string HostRoomAndReturnToHall()
	{
		Host.Start("ManEditor");
		Host.Do("click Save", "type bot", "click OK", "scene NetLevelEditor", "click Save", "type lvl", "click OK",
			"scene mainmenu", "click Change name", "type Robo", "click OK",
			"click Net area", "click Unknown 2", "click China Telecom", "click OK");
		Assert.Contains("scene Hall", Host.Do("click Multi game", "click Next"));
		Host.Do("click Game room", "click No name", "type Room1", "click 64", "type 100");
		// Max players is clamped, so typing 100 gives 64 and a following 1 gives 2.
		Assert.Equal(64u, CrossScene.Instance().maxPlayer);
		Host.Do("type 1");
		Assert.Equal(2u, CrossScene.Instance().maxPlayer);
		Assert.Contains("scene LevelSelect", Host.Do("click Change"));
		Host.Do("click Load", "click lvl", "click OK");
		Assert.Contains("scene Hall", Host.Do("click Back"));
		Assert.Contains("TextField \"lvl\"", Host.Do("click Game room", "gui"));
		Assert.Contains("scene NetGame", Host.Do("click Play"));
		Assert.True(Network.isServer);
		Assert.Contains("scene Hall", Host.Do("key Menu", "click Back"));
		return Host.Do("frames 1", "gui");
	}

	[Fact]
	public void HallListsTheCreatedRoomAndGoesBack()
	{
		string hall = HostRoomAndReturnToHall();
		Assert.Contains("Window \"Multi game - China Telecom\"", hall);
		Assert.Contains("Button \"Room1\"", hall);
		Assert.Contains("Label \"lvl\"", hall);
		// 1/2 shows one player of the two allowed.
		Assert.Contains("Label \"1/2\"", hall);
		// The room's comment is the map name, a question mark and the area's int.
		Assert.Equal("lvl?" + (int)Lang.V.CN_TELECOM, MasterServer.PollHostList()[0].comment);
		Assert.Contains("scene RobotSelect", Host.Do("click Back"));
		Assert.Contains("Button \"Next\"", Host.Gui());
	}

	[Fact]
	public void JoiningARoomEndsInFailedToConnectAndAChatLine()
	{
		HostRoomAndReturnToHall();
		Assert.Contains("scene NetGame", Host.Do("click Room1"));
		Assert.False(CrossScene.Instance().isServer);
		Assert.Equal("Room1", CrossScene.Instance().hostData.gameName);
		// Joining fails to connect, the reason appears in the chat field, and the peer ends
		// disconnected.
		Assert.Contains("TextField \"ConnectionFailed\"", Host.Do("frames 2", "gui"));
		Assert.Equal(NetworkPeerType.Disconnected, Network.peerType);
	}
}
