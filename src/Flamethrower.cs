/*
 * Thrust whose start-up gives its member to the Flame on its emitter, which does all the heating.
 * TakeEffect does nothing.
 */
using UnityEngine;

/// <summary>
/// 喷火器，启动时把所属成员交给发射器上的Flame构件，燃烧效果由flame构件实现
/// </summary>
public class Flamethrower : Thrust
{
	#region implemented abstract members of BodyObj
	public override void Start ()
	{
		if( boolStart ){
			return;
		}
		base.Start ();
		this.emitter.GetComponent< Flame >().member = this.member;
	}

	protected override void TakeEffect ()
    {
	}

	#endregion
}
