/*
 * Melee weapon that, after a hit that MeleeObj accepts, makes the struck body part dizzy in
 * proportion to impact speed.
 */
using UnityEngine;

public class Hammer : MeleeObj
{
	public float dizzyRate = 0.1f;

	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		//在线
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return false;

		if(base.OnCollide(collisionInfo, other))
		{
			BodyObj target = other as BodyObj;
			// The base returns true only for BodyObj hits, so target is set. With speed 12, the
			// dizzy amount is 0.1 × 12 = 1.2.
			target.OnDizzy(dizzyRate * collisionInfo.relativeVelocity.magnitude);
			return true;
		}
		return false;
	}
}
