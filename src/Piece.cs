using UnityEngine;
/// <summary>
/// 碎片类.
/// </summary>
public class Piece : MonoBehaviour 
{
	public GameObject piecePrefab;
	/// <summary>
	/// 开始，如果创建者是当前玩家,则添加碎片
	/// </summary>
	private void Start()
	{
		if (CrossScene.Instance().state == CrossScene.State.Game)
		{
			PiecePool.Instance().AddPrefab(piecePrefab);
		}
		
	}
	/// <summary>
	/// 当碎片不同的物体发生碰撞时:
	/// 判断当前物体是否是MeleeObj,或者 碰撞的力度小于50 则回调，大于50时,
	/// 创建新的碎片 和当前碎片的 坐标和方向一致(惯性) 。
	/// </summary>
	/// <param name="collisionInfo">碰撞时的 碰撞体.</param>
	private void OnCollisionEnter(Collision collisionInfo)
	{
		//获取其它 碰撞的类型的脚本
		MeleeObj melee = collisionInfo.contacts[0].otherCollider.GetComponent<MeleeObj>();

		if (!melee)
		{
			return;
		}
		//比当前碰撞力度小的话 回调
		if (collisionInfo.relativeVelocity.sqrMagnitude < 50)
		{
			return;
		}
		//重新生成碎片
		PiecePool.Instance().NewPrefab(piecePrefab,transform.position,transform.rotation);
		gameObject.active = false;
	}


}
