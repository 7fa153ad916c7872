/*
 * On the server in a game, spawns one networked RandomBirth at the block's place and gives it the
 * red team, lifeNum and CrossScene's enemy damage and HP. lifeNum is stored as node "num".
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// Where AI robots are born in a game: lifeNum of them, one after another.
/// </summary>
public class AIRobotBlock : Block
{
	public int lifeNum = 5;

	public override void Start()
	{
		base.Start();
		if (CrossScene.Instance().state != CrossScene.State.Game
			|| !Network.isServer
			|| lifeNum <= 0)
		{
			return;
		}
		GameObject prefab = GameObject.Find("/Main Camera").GetComponent<NetGameUI>().randomBirthPrefab;
		GameObject obj = (GameObject)Network.Instantiate(prefab,transform.position,transform.rotation,0);
		RandomBirth birth = obj.GetComponent<RandomBirth>();
		birth.team = Team.Red;
		birth.lifeNum = lifeNum;
		birth.damageRate = CrossScene.Instance().enemyDamage;
		birth.robotHP = CrossScene.Instance().enemyHP;
	}

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		be.AddNode<int>("num",lifeNum);
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		// Without "num", lifeNum keeps its default 5; ToParent runs only when GetSon has moved the
		// cursor.
		if (be.GetSon("num") != null)
		{
			be.Read<int>(out lifeNum);
			be.ToParent();
		}
	}
}
