/*
 * Heals a touching robot by a percentage of its max health, then removes the pickup and, online,
 * tells the other peers about both changes.
 */
using UnityEngine;

public class HealthPickup : Pickup {
    protected override void CanPick(RobotMember member) {
        if (member.health < member.maxHealth) {
            // point is a percentage of maxHealth: for example, point 50 with maxHealth 200 adds
            // 100 health.
            member.health += point / 100f * member.maxHealth;

            Pick();

            if (CrossScene.Instance().boolOnline && member.net.isMine) {
                member.net.RPC("RPCChangeHP", RPCMode.Others, member.health);
                block.plane
                    .GetComponents<NetworkView>()[0]
                    .RPC("RPCHealthPickup", RPCMode.Others, (int)block.posX, (int)block.posY, (int)block.posZ);
            }
        }
    }
}
