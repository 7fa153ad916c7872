/*
 * Melee weapon that, after a hit that MeleeObj accepts, slows the struck robot by the hit damage
 * times slowRate.
 */
using UnityEngine;

public class Magnet : MeleeObj
{
	public float slowRate = 0.1f;

	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		//在线
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return false;

		if(base.OnCollide(collisionInfo, other))
		{
			//伤害
			float damage = GetDamage(collisionInfo);
			Transform body = other.FindBody();
			// For damage 20, Slow receives 20 × 0.1 = 2.
			body.GetComponent<RobotMove>().Slow(damage * slowRate);
			return true;
		}

		return false;
	}
}
