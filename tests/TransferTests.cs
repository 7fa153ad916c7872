/*
 * Runs a server and has a TransferManager request a file from the local player itself, then checks
 * after 50 frames that the callback saw that player and that the 6000 seeded random bytes arrive
 * unchanged.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class TransferTests
{
	[Fact]
	public void WantFileFromThisPlayerComesBackWhole()
	{
		Host.Start("MeshImporter");
		Network.InitializeServer(4, 25000, false);
		TransferManager tm = new GameObject("Transfer", typeof(NetworkView), typeof(TransferManager), typeof(Chat)).GetComponent<TransferManager>();
		byte[] robot = new byte[6000];
		new System.Random(7).NextBytes(robot);
		File.WriteAllBytes("robots/other.be", robot);
		bool called = false;
		tm.WantFile(Network.player, "robots/other.be", p => called = p == Network.player);
		Host.Do("frames 50");
		Assert.True(called);
		Assert.Equal(robot, File.ReadAllBytes("robots/other.be"));
	}
}
