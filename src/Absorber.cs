/*
 * Melee weapon that, when the base hit check passes on a BodyObj, moves damage-sized energy from
 * the struck robot to its own member. Online, only the side where bodyMove.boolControl is set
 * acts, and it sends the amount to the other peers.
 */
using UnityEngine;

/// <summary>
/// 近战武器，碰撞敌方身体时吸取其能量
/// </summary>
public class Absorber : MeleeObj
{
    public override bool OnCollide(Collision collisionInfo, GameObj other)
    {
        if (CrossScene.Instance().boolOnline && bodyMove.boolControl == false)
            return false;
		if (base.OnCollide (collisionInfo, other))
        {
			BodyObj body = other as BodyObj;
			if (body)
            {
				Transform bodyTrans = body.FindBody ();

				if( !bodyTrans ){
					return false;
				}
				
				float dmg = GetDamage( collisionInfo );
				RobotMember bodyRobotMember = bodyTrans.GetComponent< RobotMember >();
				bodyRobotMember.energy -= dmg;
				// The same dmg is subtracted and added, so the total energy is unchanged.
				member.energy += dmg;

                if (CrossScene.Instance().boolOnline)
                {
                    body.net.RPC("RPCAbsorbeEnergy", RPCMode.Others, dmg);
                }
			}

			// Returns true whenever the base hit passed, even if other isn't a BodyObj.
			return true;
		}

		return false;
	}
}
