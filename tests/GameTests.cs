/*
 * End-to-end checks of the single-player flow, driven by text commands through Host. The robot and
 * level editors save files into Host's folder, the menus load them, and NetGame is played through
 * keys, clicks, collisions and frame counts. SaveRobotAndLevel and StartGame are the shared setup,
 * and each begins with Host.Start, so every test gets a new folder. Robot reaches a robot through
 * the body its birth point spawned. Asserts read both Host.Do's printed output and objects found
 * by path.
 */
using UnityEngine;
using Xunit;

public class GameTests
{
	// Saves the robots "axe" and "bot" (a Sword on the shoulder, on it a Cannon on key F, a Flamethrower on key R and a
	// Scabbard on key T) and the level "lvl" (a blue birth block and an AI robot block), then goes to mainmenu, in one
	// run as a user does.
	static void SaveRobotAndLevel()
	{
		Host.Start("ManEditor");
		RobotEditorTests.Attach("Sword", "/Body/Shoulder");
		RobotEditorTests.Attach("Cannon", "/Body/Shoulder/Sword");
		Host.Do("click Mouse1", "key F");
		RobotEditorTests.Attach("Flamethrower", "/Body/Shoulder/Sword/Cannon");
		Host.Do("click Mouse1", "key R");
		RobotEditorTests.Attach("Scabbard", "/Body/Shoulder/Sword/Cannon/Flamethrower");
		// The same robot is saved under two names, bot and then axe. The robot-select test expects
		// axe to be shown first and bot after Change robot.
		Host.Do("click Mouse1", "key T", "click Save", "type bot", "click OK", "click Save", "type axe", "click OK");
		// Screen points 512 384 and 560 384 plant the two blocks on different cells. The name Robo
		// set at the end is what the score board and chat lines later show.
		Host.Do("scene NetLevelEditor", "click " + Lang.S(Lang.V.Block_BlueBirth), "mouse 512 384", "press", "up",
			"click " + Lang.S(Lang.V.Block_AIRobot), "mouse 560 384", "press", "up", "click Save", "type lvl", "click OK", "scene mainmenu",
			"click Change name", "type Robo", "click OK");
	}

	// mainmenu -> Single game -> Next -> Load "lvl" -> Play -> difficulty 2 and 50 -> NetGame.
	static void StartGame()
	{
		SaveRobotAndLevel();
		Host.Do("click Single game", "click Next", "click Load", "click lvl", "click OK", "click Play");
		// The difficulty fields are clicked by their default text: 0.5 becomes 2, read back as
		// enemyDamage, and 100 becomes 50, read back as enemyHP. Twenty frames then run before the
		// tests look for robots.
		Assert.Contains("scene NetGame", Host.Do("click 0.5", "type 2", "click 100", "type 50", "click OK", "frames 20"));
	}

	static RobotMember Robot(string birth)
	{
		// If no object has that name or path, has no BirthPoint, or has no body yet, this throws a
		// NullReferenceException.
		return GameObject.Find(birth).GetComponent<BirthPoint>().body.GetComponent<RobotMember>();
	}

	[Fact]
	public void RobotSelectShowsSavedRobotsOneAtATime()
	{
		SaveRobotAndLevel();
		Assert.Contains("scene RobotSelect", Host.Do("click Single game"));
		string gui = Host.Gui();
		Assert.Contains("[axe] Window \"axe\"", gui);
		Assert.Contains("[axe] Label \"Cannon\"", gui);
		Assert.Contains("[axe] Button \"F\"", gui);
		// selectRobot holds the chosen file's name, so it starts with the robot's name and a dot.
		Assert.StartsWith("axe.", CrossScene.Instance().selectRobot);
		Assert.Contains("[bot] Window \"bot\"", Host.Do("click Change robot", "gui"));
		Assert.StartsWith("bot.", CrossScene.Instance().selectRobot);
		Assert.Contains("scene LevelSelect", Host.Do("click Next"));
		Assert.Contains("scene RobotSelect", Host.Do("click Back"));
		Assert.Contains("scene mainmenu", Host.Do("click Back"));
	}

	[Fact]
	public void LevelSelectLoadsLevelAndPlayAsksDifficulty()
	{
		SaveRobotAndLevel();
		Host.Do("click Single game", "click Next");
		Assert.DoesNotContain("\"Play\"", Host.Gui());
		Host.Do("click Load", "click lvl", "click OK");
		Assert.NotNull(GameObject.Find("/Plane/BlueBirth"));
		Assert.NotNull(GameObject.Find("/Plane/AIRobot"));
		Assert.StartsWith("lvl.", CrossScene.Instance().selectLevel);
		// Text that is not a number is not taken: after abc and OK the field still shows 0.5.
		Host.Do("click Play", "click 0.5", "type abc", "click OK");
		Assert.Contains("[Difficulty] TextField \"0.5\"", Host.Gui());
		Assert.Contains("scene NetGame", Host.Do("click 0.5", "type 2", "click 100", "type 50", "click OK"));
		Assert.Equal(2f, CrossScene.Instance().enemyDamage);
		Assert.Equal(50f, CrossScene.Instance().enemyHP);
		// Restart reuses the folder but resets the singletons, and Back from LevelSelect still
		// leads to RobotSelect.
		Host.Restart("mainmenu");
		Host.Do("click Single game", "click Next");
		Assert.Contains("scene RobotSelect", Host.Do("click Back"));
	}

	[Fact]
	public void SingleGameBirthFireMeleeDeathAndRebirth()
	{
		StartGame();
		RobotMember me = Robot("NetBirthPoint(Clone)");
		RobotMember ai = Robot("RandomBirth(Clone)");
		// The player spawns at the blue birth block planted in the editor. The AI block gives the
		// red robot, which has the 50 health typed as enemy HP.
		Assert.Equal(GameObject.Find("/Plane/BlueBirth").transform.position, GameObject.Find("NetBirthPoint(Clone)").transform.position);
		Assert.Equal(Team.Blue, me.team);
		Assert.Equal(Team.Red, ai.team);
		Assert.NotNull(ai.GetComponent<RobotAI>());
		Assert.Equal(50f, ai.health);

		// a path names the first of same-named objects: the robots and the shell get names of their own
		me.name = "Me";
		ai.name = "Enemy";
		Host.Do("frames 1000", "key F");
		// Array.Find returns null when no shell belongs to me, and the next line then throws.
		Object shell = System.Array.Find(Object.FindObjectsOfType(typeof(CannonBall)), b => ((CannonBall)b).teamMember == me);
		shell.name = "Shell";
		// nothing moves by itself on the stand-in: the shell is put where it lands, on the enemy
		((CannonBall)shell).transform.position = ai.transform.Find("Shoulder").position;
		Host.Do("collide Shell Enemy/Shoulder 10");
		// The hit switches the shell off and makes the enemy the player's focus.
		Assert.False(((CannonBall)shell).enabled);
		Assert.Equal(ai, me.focusEnemy);

		Host.Do("collide Me/Shoulder/Sword Enemy/Shoulder 20");
		// The enemy's 50 health is 30 after this sword hit. The second hit, 25 frames later,
		// leaves it dead.
		Assert.Equal(30f, ai.health);
		Host.Do("frames 25", "collide Me/Shoulder/Sword Enemy/Shoulder 40");
		Assert.True(ai.boolDie);
		ScoreUI score = GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
		Assert.Equal(1, score.blueTeam[0].kills);
		// Each team list starts with its one robot, so index 0 counts the player's kill and the
		// enemy's death.
		Assert.Equal(1, score.redTeam[0].death);

		// Suicide from the game menu kills the player and counts a blue death. 150 frames later
		// both birth points hold new bodies, the player's at full 100 health.
		Host.Do("key Menu", "click " + Lang.S(Lang.V.Suicide));
		Assert.True(me.boolDie);
		Assert.Equal(1, score.blueTeam[0].death);
		Host.Do("frames 150");
		RobotMember again = Robot("NetBirthPoint(Clone)");
		Assert.True(again != me && !again.boolDie);
		Assert.Equal(100f, again.health);
		RobotMember enemy = Robot("RandomBirth(Clone)");
		Assert.True(enemy != ai);

		// the flame heats the enemy's part on every step it touches it until the part burns; the drawn blade damages
		again.name = "Me2";
		enemy.name = "Enemy2";
		again.energy = 100;
		string thrower = "Me2/Shoulder/Sword/Cannon/Flamethrower";
		Host.Do("hold R", "trigger " + thrower + "/particle Enemy2/Shoulder", "frames 30");
		// After 30 frames in the flame the part has not burned yet. Thirty more frames of contact
		// add bodyBurn under it.
		Assert.Null(GameObject.Find("Enemy2/Shoulder/bodyBurn(Clone)"));
		Host.Do("frames 30", "untrigger " + thrower + "/particle Enemy2/Shoulder", "release R");
		Assert.NotNull(GameObject.Find("Enemy2/Shoulder/bodyBurn(Clone)"));
		float health = enemy.health;
		// Key T draws the blade, and its cut collider then lowers the enemy's health.
		Host.Do("key T", "collide " + thrower + "/Scabbard/cut Enemy2/Shoulder 20");
		Assert.True(enemy.health < health);

		// a cut keeps the same half on a part wherever the part stands
		GameObject[] parts = { new GameObject("A"), new GameObject("B") };
		foreach (GameObject p in parts)
		{
			p.AddComponent<MeshFilter>().mesh = Scenes.CubeMesh();
			p.AddComponent<MeshRenderer>();
		}
		parts[1].transform.position = new Vector3(10, 0, 0);
		GameObject cut;
		// Both planes lie 0.25 right of their part's position, at 0.25 and 10.25 in world space.
		// Equal vertices after the cuts show that the cut is made in the part's own space.
		Assert.True(MeshCutter.Cut(parts[0], Vector3.right, new Vector3(0.25f, 0, 0), out cut));
		Assert.True(MeshCutter.Cut(parts[1], Vector3.right, new Vector3(10.25f, 0, 0), out cut));
		Assert.Equal(parts[0].GetComponent<MeshFilter>().mesh.vertices, parts[1].GetComponent<MeshFilter>().mesh.vertices);
	}

	[Fact]
	public void GameMenuScoreBoardAndChat()
	{
		StartGame();
		// Menu opens the game menu window and Cancel closes it. Score shows a board with a Death
		// column and the player's name, and a second Score hides it.
		Assert.Contains("[" + Lang.S(Lang.V.Game_Menu) + "] Window", Host.Do("key Menu", "gui"));
		Assert.DoesNotContain(Lang.S(Lang.V.Game_Menu), Host.Do("click Cancel", "gui"));
		string board = Host.Do("key Score", "gui");
		Assert.Contains("Label \"" + Lang.S(Lang.V.Death) + "\"", board);
		Assert.Contains("Label \"Robo\"", board);
		Assert.DoesNotContain(Lang.S(Lang.V.Death), Host.Do("key Score", "gui"));
		// A chat line is prefixed with the player's name and a colon.
		Assert.Contains("TextField \"Robo:hello\"", Host.Do("key Talk", "type hello", "key Return", "gui"));
		// Back from the game menu of a single game leads to LevelSelect.
		Assert.Contains("scene LevelSelect", Host.Do("key Menu", "click Back"));
	}

	[Fact]
	public void PickupHealsStoneBreaksAndTheLevelResetsWhenTimeRunsOut()
	{
		Host.Start("ManEditor");
		RobotEditorTests.Attach("Sword", "/Body/Shoulder");
		// Builds a level with a blue birth, a health generator and a stone, then plays it with the
		// default difficulty by clicking OK without typing.
		Host.Do("click Save", "type bot", "click OK", "scene NetLevelEditor",
			"click " + Lang.S(Lang.V.Block_BlueBirth), "mouse 512 384", "press", "up",
			"click " + Lang.S(Lang.V.Block_HealthGenerator), "mouse 560 384", "press", "up",
			"click 普通", "click " + Lang.S(Lang.V.Block_Stone), "mouse 608 384", "press", "up", "click Save", "type st", "click OK",
			"scene mainmenu", "click Single game", "click Next", "click Load", "click st", "click OK", "click Play", "click OK", "frames 20");
		RobotMember me = Robot("NetBirthPoint(Clone)");
		me.name = "Me";
		me.health = 40;
		Host.Do("trigger Me/Shoulder /Plane/HealthGenerator/HealthGeneratorPickup(Clone)/pickup");
		// The pickup adds 50, so 40 becomes 90, and the pickup object is gone.
		Assert.Equal(90f, me.health);
		Assert.Null(GameObject.Find("/Plane/HealthGenerator/HealthGeneratorPickup(Clone)"));

		GameObject stone = GameObject.Find("/Plane/Stone");
		Host.Do("collide Me/Shoulder/Sword /Plane/Stone 60");
		Assert.False(stone.activeSelf);
		Assert.NotNull(GameObject.Find("StonePiece(Clone)"));
		// A sword hit of 60 switches the stone off and spawns pieces. By 6000 frames the stone is
		// active again.
		Host.Do("frames 6000");
		Assert.True(stone.activeSelf);
	}
}
