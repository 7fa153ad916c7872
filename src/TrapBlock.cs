/*
 * During a game, a robot shoulder entering the trigger makes the blade strike and takes damage
 * from the robot's health. Online, only the robot's owner does this, and it then sends the new
 * health and the strike to the others.
 */
using UnityEngine;
/// <summary>
/// A trap: its blade strikes a robot that steps into it.
/// </summary>
public class TrapBlock : Block
{
	public Blade blade;
	public float damage = 30;

	void OnTriggerEnter(Collider other)
	{
		ShoulderObj o = other.GetComponent<ShoulderObj>();
		if (!o || CrossScene.Instance().state != CrossScene.State.Game)
		{
			return;
		}
		RobotMember member = o.FindBody().GetComponent<RobotMember>();
		// Online, only the peer that owns the robot acts, so the hit is counted once and then
		// sent.
		if (CrossScene.Instance().boolOnline && !member.net.isMine)
		{
			return;
		}
		blade.Damage();
		member.DamageHP(damage);
		if (CrossScene.Instance().boolOnline)
		{
			// Sends the new health, not the damage, with no push, naming the part that entered by
			// its partIndex.
			member.net.RPC("RPCDamageHP",RPCMode.Others,o.partIndex,member.health,Vector3.zero,o.transform.position);
			plane.GetComponents<NetworkView>()[0].RPC("RPCTrapBlock",RPCMode.Others,(int)posX,(int)posY,(int)posZ);
		}
	}
}
