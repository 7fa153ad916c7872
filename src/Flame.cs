/*
 * Trigger volume that, on every physics step, heats enemy parts touching it by rate and makes
 * their robot the owner's focus enemy. A negative rate cools enemy parts instead. Online, only
 * parts owned by this peer are affected.
 */
using UnityEngine;

/// <summary>
/// 在game模块作用，可以烧毁火焰周围的继承GameObj的物体
/// </summary>
public class Flame : MonoBehaviour {

	public RobotMember member;
	public float rate = 2;

	private void OnTriggerStay( Collider other )
	{
		if (!gameObject.active)
        {
			return;
		}

		GameObj gameObj = other.GetComponent< GameObj >();
        if (!gameObj || !gameObj.net)
        {
            return; 
        }
        if (CrossScene.Instance().boolOnline && gameObj.net.isMine == false) 
            return;

		Transform body = gameObj.FindBody();
		
		if (!body)
        {
			return;
		}
		
		TeamMember teamMember = body.GetComponent< TeamMember >();
		// Same-team parts are never touched, whatever the sign of rate.
		if (member.team != teamMember.team)
        {
            if (rate > 0)
            {
				gameObj.Heat (rate);
			    member.focusEnemy = teamMember;
            }
            else
            {
                gameObj.Cool(-rate);
            }
		}
	}
}
