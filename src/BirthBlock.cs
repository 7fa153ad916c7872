/*
 * Planting adds one to its plane's building count for its team and, in a game, puts the block in
 * that team's static list; destruction undoes both. Clear empties the lists.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// A birth point of a team; counts as a building of that team.
/// </summary>
public class BirthBlock : Block
{
	public static List<BirthBlock> blueBirths = new List<BirthBlock>();
	public static List<BirthBlock> redBirths = new List<BirthBlock>();
	public Team team;
	bool boolCount;

	public static void Clear()
	{
		blueBirths.Clear();
		redBirths.Clear();
	}

	List<BirthBlock> Births()
	{
		return team == Team.Red ? redBirths : blueBirths;
	}

	public override void Plant()
	{
		base.Plant();
		if (team == Team.Red)
		{
			plane.redTeamBuildingNum++;
		}
		else
		{
			plane.blueTeamBuildingNum++;
		}
		boolCount = true;
		if (CrossScene.Instance().state == CrossScene.State.Game)
		{
			Births().Add(this);
		}
	}

	void OnDestroy()
	{
		Births().Remove(this);
		// !plane uses Unity's bool conversion, so a plane already destroyed skips the count.
		if (!boolCount || !plane)
		{
			return;
		}
		if (team == Team.Red)
		{
			plane.redTeamBuildingNum--;
		}
		else
		{
			plane.blueTeamBuildingNum--;
		}
	}
}
