/*
 * Base for weapons that damage on contact. OnCollide accepts a hit only when the robot is alive
 * and, online, controlled here. The part must be mouse-dragged or inside the SetCanDamage window,
 * with the cooldown over. Enemy body hits push, damage, may cut, score and play effects, and they
 * alone return true. Melee-on-melee hits play a metal sound, and stone-block hits damage the
 * block. Online, peers replay the effects by RPC, and MeleeDamage and MetalHitMetal are the
 * effect-only halves.
 */
using UnityEngine;
using System.Collections.Generic;
//近战物体  攻击时无法防御
public class MeleeObj : GameObj
{
	public GameObject hitEffect; //攻击到物体的时候出现的烟火
	protected Transform cam;
	public List<AudioClip> hitMetalClips;
	public List<AudioClip> hitBodyClips;

	/// <summary>
	/// cooldownTimer holds the time of the last hit that passed the drag and cooldown checks.
	/// </summary>
	protected float cooldownTimer, needCoolDownTime = 0.4f;
	//攻击力比率
	public float damageRate;
	//m_jointAffectTimer  函数为SetCanDamage();
	float jointAffectTimer;
	protected float jointAffectMaxTime = 0.5f;
	TrailRenderer trail;
	/// <summary>
	/// Scales the impulse applied to the struck part.
	/// </summary>
	public float pushRate = 20;
	/// <summary>
	/// Passed unchanged as the second argument of BodyObj.OnDamage.
	/// </summary>
	public float damageTimeRate = 0.03f;

	/// <summary>
	/// Written with the rigidbody and collider examined during the stone-block lookup.
	/// </summary>
	public Rigidbody testRigid;
	public Collider testCollider;

	public override void Start()
	{
		if(boolStart)
			return;
		
		base.Start();

		trail = GetComponent<TrailRenderer>();
		cam = GameObject.Find("/Main Camera").transform;
		
		if(CrossScene.Instance().state != CrossScene.State.ManEditor)
		{
			// Outside the editor, melee parts move to the MeleeObj layer.
			gameObject.layer = LayerMask.NameToLayer("MeleeObj");
		}
	}

	public void SetCanDamage()
	{
		// For the next jointAffectMaxTime seconds, hits count even if the part is not being
		// dragged.
		jointAffectTimer = Time.time;
	}

	//产生撞击效果
	protected void Shock(Vector3 pos)
	{
		if (!hitEffect)
		{
			return;
		}
		GameObject obj = (GameObject)Instantiate(hitEffect, pos, Quaternion.identity);
		Destroy(obj, 0.5f);
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();

		if(trail)
		{
			// The trail shows only while member.boolSuper is set.
			if(member.boolSuper && !trail.enabled)
				trail.enabled = true;
			else if(!member.boolSuper && trail.enabled)
				trail.enabled = false;
		}
	}

	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		if(!enabled)
			return false;

		//在线
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return false;

		//只会对正在拖拽的物体有反应
		if(Time.time - jointAffectTimer > jointAffectMaxTime && bodyMove.mouseDragRigid != collider.attachedRigidbody)
			return false;

		if(Time.time - cooldownTimer < needCoolDownTime)
			return false;

		// The cooldown restarts before the member and death checks, so a hit rejected below still
		// blocks the next 0.4 s.
		cooldownTimer = Time.time;

		if(!member)
			return false;

		if(member.boolDie)
			return false;

		Vector3 pos = collisionInfo.contacts[0].point;

		//击中对方机体
		if(other is BodyObj)
		{
			Transform body = FindBody();
			if(!body)
				return false;

			Transform otherBody = other.FindBody();
			// Hits on the own robot, or on a part with no body, are ignored.
			if(body == otherBody || !otherBody)
				return false;

			BodyObj target = other as BodyObj;
			TeamMember otherTeam = otherBody.GetComponent<TeamMember>();

			//在不同队伍中造成伤害
			if(member.team != otherTeam.team)
			{
				//机体受击效果
				Rigidbody rigidbody = collider.attachedRigidbody;

				// With member.damageRate 1, speed 10 and damageRate 2, damage is 20.
				float damage = member.damageRate * collisionInfo.relativeVelocity.magnitude * damageRate;
				// The push points along this rigidbody's velocity relative to the other's. Its
				// size is damage × pushRate, for example 20 × 20 = 400.
				Vector3 push = damage * (rigidbody.velocity - collisionInfo.contacts[0].otherCollider.attachedRigidbody.velocity).normalized * pushRate;
				other.collider.attachedRigidbody.AddForceAtPosition(push, pos, ForceMode.Impulse);
				if(RobotUI.Instance())
					if(RobotUI.Instance().member == member || RobotUI.Instance().member == otherTeam)
						RobotUI.Instance().Shake(push);

				//关键在这二参数  击中后的  敌方造成伤害时候    伤害
				if(target.OnDamage(damage, damageTimeRate))
					member.AddKillScore(otherBody.GetComponent<TeamMember>());

				//切断 关闭碰撞器
				if(otherTeam.health <= 0)
				{
					// Once the enemy's health is at or below zero, the part is cut with a rate of
					// 1000. The cut uses the vector from the target to this part and this part's
					// forward direction.
					target.OnCut(1000, trans.position - target.trans.position, trans.localToWorldMatrix.MultiplyVector(Vector3.forward));
				}
				member.focusEnemy = otherTeam;

				if(CrossScene.Instance().boolOnline)
				{
					net.RPC("RPCMeleeDamage", RPCMode.Others, partIndex, pos);
					// Other peers replay the hit effect on this part and receive the target's new
					// health, the push and the contact point.
					target.net.RPC("RPCDamageHP", RPCMode.Others, other.partIndex, otherTeam.health, push, pos);
				}
				Shock(pos);
				if (hitBodyClips.Count > 0)
				{
					int rand = Random.Range(0, hitBodyClips.Count);
					// A random clip plays only if no sound is already playing.
					if(!audio.isPlaying)
						audio.PlayOneShot(hitBodyClips[rand]);
				}
				return true;
			}
		}
		//击中近战物品
		else if(other is MeleeObj)
		{
			// Melee parts do no damage to each other. Online, the sound is requested from all
			// peers by RPC instead of played here.
			if(CrossScene.Instance().boolOnline)
			{
				//近战攻击产生的效果并不要影响到近战物品的状态
				//在对方机器上也产生一样的效果
				net.RPC("RPCMeleeHitMetal", RPCMode.All, partIndex);
			}
			else
				MetalHitMetal();
			return false;
		}

		//击中砖块
		StoneBlock sb = other as StoneBlock;
		if(!sb)
		{
			Rigidbody rigidbody = other.collider.attachedRigidbody;
			testRigid = rigidbody;
			testCollider = other.collider;
			if(rigidbody)
				sb = rigidbody.GetComponent<StoneBlock>();
		}

		//不是砖块
		if(!sb)
			return false;
		//砖块的伤害
		float dmg = member.damageRate * damageRate * collisionInfo.relativeVelocity.magnitude;
		// When OnDamage returns true, the break is sent with the block's integer grid position. It
		// goes out buffered, so peers that join later also receive it.
		if(sb.OnDamage(dmg))
		{
			if(CrossScene.Instance().boolOnline)
				sb.plane.GetComponents<NetworkView>()[0].RPC("RPCStoneBlockBreak", RPCMode.OthersBuffered, (int)sb.posX, (int)sb.posY, (int)sb.posZ);
		}
		Shock(pos);
		if(CrossScene.Instance().boolOnline)
			net.RPC("RPCMeleeDamage", RPCMode.Others, partIndex, pos);
		// Block hits return false even when they deal damage.
		return false;
	}

	//受击	伤害类型
	protected float GetDamage(Collision collisionInfo)
	{
		// Same damage formula as a body hit, for subclasses.
		return member.damageRate * collisionInfo.relativeVelocity.magnitude * damageRate;
	}

	//对机器人的损伤
	public void MeleeDamage(Vector3 pos)
	{
		Shock(pos);

		//播放音效
		if (hitBodyClips.Count > 0)
		{
			int rand = Random.Range(0, hitBodyClips.Count);
			if(!audio.isPlaying)
				audio.PlayOneShot(hitBodyClips[rand]);
		}
	}

	public virtual void MetalHitMetal()
	{
		//播放音效
		if (audio && hitMetalClips.Count > 0)
		{
			int rand = Random.Range(0, hitMetalClips.Count);
			if(!audio.isPlaying)
				audio.PlayOneShot(hitMetalClips[rand]);
		}
	}

	public override void OnSameKindCollide(GameObj other)
	{
		// Online, only the controlling machine asks all peers to play the sound.
		if(CrossScene.Instance().boolOnline)
		{
			//近战攻击产生的效果并不要影响到近战物品的状态
			//在对方机器上也产生一样的效果
			if(bodyMove.boolControl)
				net.RPC("RPCMeleeHitMetal", RPCMode.All, partIndex);
		}
		else
			MetalHitMetal();
	}

}
