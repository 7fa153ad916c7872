/*
 * A block with health that breaks into pooled pieces. Breaking deactivates the block, hides its
 * combined mesh, mirrors its Y below the plane, spawns a piece at the old spot and tells any block
 * directly above that its floor broke. For stone blocks that breaks them in turn, up the column.
 * Reset undoes all of this for an inactive block.
 */
using UnityEngine;
/// <summary>
/// 石头块类.
/// </summary>
public class StoneBlock : Block 
{
	public GameObject piecePrefab;
	private float health;
	public float maxHealth = 50;

	public override void Plant()
	{
		base.Plant();
		
		// Health starts full on each planting. In game, the piece prefab is registered with the
		// pool so Break can spawn it.
		health = maxHealth;
		if (CrossScene.Instance().state == CrossScene.State.Game
			&& piecePrefab)
		{
			PiecePool.Instance().AddPrefab(piecePrefab);
		}
		
		gameObject.layer = LayerMask.NameToLayer("StoneBlock");
	}

	public bool OnDamage(float d)
	{
		health -=d;
		// The test is strictly below zero: with 50 health, 50 damage leaves 0 and the block
		// stands, and one more point breaks it.
		if (health < 0)
		{
			Break();

			return true;
		}
		return false;

	}

	public virtual GameObject Break()
	{
		//获取块(自身)
		gameObject.active = false;
		Vector3 pos = transform.position;
		Quaternion rot = transform.rotation;
		//通过反向 使用碎片替换掉自身
		transform.position = new Vector3(transform.position.x,-transform.position.y,transform.position.z);



		
		BlockMeshCombiner.SetVisible(false,this);
		//创建碎片 ,参数 碎片，坐标，方向。
		GameObject p = PiecePool.Instance().NewPrefab(piecePrefab,pos,rot);
		//通过判断当下Y轴 的上方是否有 建筑物 有的话通知 销毁建筑物。
		if (plane.buildings[posX,posY+1,posZ])
		{
			plane.buildings[posX,posY+1,posZ].NotifyFloorBreak();

		}

		return p;
	}
	//销毁
	public override void NotifyFloorBreak()
	{
		// Blocks that are already broken ignore the notice, which ends the cascade.
		if (gameObject.active)
		{	
			Break();
		}
	}

	public override void Reset()
	{
		if (gameObject.active)
		{
			return;
		}
		base.Reset();
		gameObject.active = true;
		health = maxHealth;
		// Mathf.Abs undoes the Y mirroring done in Break.
		transform.position = new Vector3(transform.position.x,Mathf.Abs(transform.position.y),transform.position.z);
		BlockMeshCombiner.SetVisible(true,this);
	}
}
