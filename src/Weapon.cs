/*
 * Base for parts that shoot. Fire() spends energy, slows the robot and finds a muzzle point two
 * mesh depths ahead on the local z axis. When online and in control, it asks other peers to replay
 * the shot, then calls Fire(pos, rot). Fire(pos, rot) spawns bulletType, ignores collisions
 * between it and this part, launches it at bulletSpeed and pushes this part back. It then hands
 * the bullet this robot and damageRate. Update fires on key down, and Save and Load store keyCode.
 */
using UnityEngine;
using BECodeLib;

//武器：
public class Weapon : BodyObj
{
	//对身体的作用力
	public float strength;
	//武器子弹物体类型
	public GameObject bulletType;
	//使用武器的按键
	public KeyCode keyCode = KeyCode.Mouse1;
	//每次消耗的能量
	public float energyCost = 10;
	//子弹的发射速度
	public float bulletSpeed = 10;
	public float damageRate=1;

	public Weapon()
	{
	}

	//使用武器的方法
	public virtual GameObject Fire()
	{
		//坦克使用武器
		if(member)
		{
			// Without a member, no energy is checked. With one, too little energy cancels the
			// shot.
			if(member.energy < energyCost)
				return null;
			member.DamageEnergy(energyCost);
			bodyMove.Slow(1);
		}
		//物体的位置和方向
		Vector3 pos;
		Matrix4x4 mtx = transform.localToWorldMatrix;
		// Example: a mesh depth of 0.5 puts the muzzle 1 local unit ahead, scaled by the
		// transform.
		pos = mtx.MultiplyPoint(new Vector3(0, 0, 2*GetComponent<MeshFilter>().mesh.bounds.size.z));
		//多人物体开火
		if(bodyMove && bodyMove.boolControl && CrossScene.Instance().boolOnline)
			net.RPC("RPCFire", RPCMode.Others, partIndex, pos, transform.rotation);
		return Fire(pos, transform.rotation);
	}

	//框架函数，开火
	public virtual GameObject Fire(Vector3 pos, Quaternion rot)
	{
		//从物体返回pos，rot位置，旋转
		GameObject obj = (GameObject)Instantiate(bulletType, pos, rot);
		// Keeps the new bullet from hitting the weapon that fired it.
		Physics.IgnoreCollision(obj.collider, collider);
		//给物体引力速度
		Vector3 vel = rot * Vector3.forward * bulletSpeed;
		// VelocityChange gives every bullet the same speed whatever its mass.
		obj.GetComponent<Rigidbody>().AddForce(rot * Vector3.forward * bulletSpeed, ForceMode.VelocityChange);
		//后坐力
		Rigidbody rigid = GetComponent<Collider>().attachedRigidbody;
		if(rigid)
			rigid.AddForce(-strength * vel.normalized, ForceMode.Acceleration);
		//团队成员
		BulletObj bo = obj.GetComponent<BulletObj>();
		// bulletType must carry a BulletObj.
		bo.teamMember = member;
		bo.damageRate = damageRate;
		return obj;
	}

	//update
	public virtual void Update()
	{
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return;

		//按键射击
		if(bodyMove && bodyMove.boolControl)
		{
			if(Input.GetKeyDown(keyCode))
			{
				Fire();
			}
		}
	}

	public override void Save(BECode be)
	{
		base.Save(be);
		// The key is stored as a ushort under the keyCode node.
		be.AddNode("keyCode", (ushort)keyCode);
	}
	
	public override void Load(BECode be)
	{
		base.Load(be);
		// Data without a keyCode node keeps the current key.
		if(be.GetSon("keyCode") != null)
		{
			ushort k;
			be.Read<ushort>(out k);
			keyCode = (KeyCode)k;
			be.ToParent();
		}
	}
}
