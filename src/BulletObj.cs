/*
 * Bullet base that, after the usual start-up, sets jointAffectMaxTime to float.MaxValue, leaving
 * it effectively unlimited.
 */
using UnityEngine;

/// <summary>
/// 子弹对象物体的过度对象，直接继承MeleeObj，也包含了GameObj的部分属性
/// </summary>
public class BulletObj : MeleeObj
{
    public TeamMember teamMember;
    public BulletObj()
    {}

	public override void Start ()
    {
		if (boolStart) {
			return;
		}
		
		base.Start ();
		this.jointAffectMaxTime = float.MaxValue;
	}
	
}
