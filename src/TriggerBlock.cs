/*
 * Counts robot shoulders inside the trigger and writes the count to the output's I. An entry adds
 * 1 and an exit subtracts 1. Online, only the owning peer counts, and it sends the new count to
 * the others.
 */
using UnityEngine;
/// <summary>
/// Counts the robots standing in it and outputs the count.
/// </summary>
public class TriggerBlock : Block
{
	public NodeOut pOut;
	int num;

	void OnTriggerEnter(Collider other)
	{
		Count(other,1);
	}

	void OnTriggerExit(Collider other)
	{
		Count(other,-1);
	}

	void Count(Collider other,int d)
	{
		ShoulderObj o = other.GetComponent<ShoulderObj>();
		if (!o)
		{
			return;
		}
		RobotMember member = o.FindBody().GetComponent<RobotMember>();
		if (CrossScene.Instance().boolOnline && !member.net.isMine)
		{
			return;
		}
		NetChangeNum(num + d);
		if (CrossScene.Instance().boolOnline)
		{
			plane.GetComponents<NetworkView>()[0].RPC("RPCTriggerNum",RPCMode.Others,(int)posX,(int)posY,(int)posZ,num);
		}
	}

	public void NetChangeNum(int num)
	{
		// The count never goes below 0, so an exit at 0 leaves 0. The output equals the count: two
		// robots inside give I = 2.
		this.num = Mathf.Max(0,num);
		pOut.I = this.num;
	}
}
