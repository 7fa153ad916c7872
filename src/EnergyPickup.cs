/*
 * Energy pickup that adds its point value to a robot whose energy is below 100 and then calls
 * Pick. Online, only the robot's owner broadcasts the pickup's block coordinates to every peer.
 */
using UnityEngine;

/// <summary>
/// 能量球表现，为RPCEnergyPickup的客户端表现向客户端发去消息
/// </summary>
public class EnergyPickup : Pickup
{
	#region implemented abstract members of Pickup

	protected override void CanPick (RobotMember member)
	{
		if (member.energy < 100)
        {
			member.energy += point;
			Pick ();

            if (CrossScene.Instance().boolOnline)
            {
                if (member.GetComponent<NetworkView>().isMine)
                {
                    print("RPCEnergyPickup");
                    // The block position is sent truncated to ints, through the first NetworkView
                    // on the plane.
                    this.block.plane.GetComponents<NetworkView>()[0].RPC("RPCEnergyPickup", RPCMode.All, (int)this.block.posX, (int)this.block.posY, (int)this.block.posZ);
                }
                    
            }
		}		
	}

	#endregion
}
