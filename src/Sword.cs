/*
 * Melee weapon that, after a hit that MeleeObj accepts, also cuts the struck body part.
 */
using UnityEngine;

public class Sword : MeleeObj
{
	public float cutRate = 0.5f;
	public Sword()
	{
	}

	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		//在线
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return false;

		if(base.OnCollide(collisionInfo, other))
		{
			BodyObj target = other as BodyObj;
			if(target)
				target.OnCut(member.damageRate * cutRate* collisionInfo.relativeVelocity.magnitude, trans.position - target.trans.position, trans.localToWorldMatrix.MultiplyVector(Vector3.forward));
			return true;
		}
		return false;
	}
}
