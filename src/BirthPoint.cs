/*
 * Spawns a robot from a saved file. Load reads the robot type, gets that type's parts from the
 * CreatingObjs manager, creates the body four units above this point, then passes team, level,
 * health, damage rate and control to the body's components. Subclasses can override Load, the
 * death hook and level-up.
 */
using UnityEngine;
using System.Collections.Generic;
using BECodeLib;

public class BirthPoint : MonoBehaviour {
	public string file;
	public Team team;
	public GameObject body;
	public bool boolControl;
	protected string robotFile;
	public int level = 0; // level init, different robot can have different amount
	public int playerIndex;
	
	public int lifeNum = 100000;
	public float damageRate = 1F;
	public float robotHP = 100F;

	protected virtual void Load() {
		BECode be = new BECode();
		be.Load(file, false);
		// The reader steps into the "type" node and back to root before BodyState.Initial receives
		// it.
		be.GetSon("type");
		string type;
		be.Read(out type);
		be.ToParent("root");
		
		RobotParts parts = GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(type);
		body = (GameObject)Instantiate(
			parts.bodyPrefab,
			transform.position + new Vector3(0, 4, 0),
			Quaternion.identity);
		body.GetComponent<BodyState>().Initial(be, team, parts);

		RobotMember member = body.GetComponent<RobotMember>();
		member.team = team;
		member.creator = this;
		member.boolCanCut = false;
		member.level = level;
		
		member.maxHealth = robotHP;
		member.damageRate = damageRate;
		member.playerIndex = playerIndex;
		
		// Control is set before the body's Start runs, so BodyMove.Start already sees it when it
		// switches the camera blur.
		body.GetComponent<BodyMove>().SetControl(boolControl);
	}
	
	/// <summary>
	/// Waits waitTime seconds, then calls the virtual Load, so subclass overrides still apply.
	/// </summary>
	protected System.Collections.IEnumerator Load(float waitTime) {
		yield return new WaitForSeconds(waitTime);
		Load();
	}
	
	public virtual void OnBirthRobotDie(RobotMember member) {
	}
	
	protected virtual void OnLevelUp() {
		level ++;
	}
}
