/*
 * Drives the robot editor scenes end to end through Host, which starts or restarts a named scene
 * and runs scripted input such as clicks, mouse moves, key presses and frame steps, returning text
 * the tests search for scene names or GUI boxes. Attach and BuildRobot are shared setup: Attach
 * drags a part from the tank weapon rack onto a target, and BuildRobot builds a sword on a joint
 * carrying a cannon plus one animation. Each test then finds scene objects by path and checks
 * their components, the point budget, saved files or physics state.
 */
using UnityEngine;
using Xunit;

public class RobotEditorTests
{
	[Fact]
	public void RobotTypeOpensEditorWithTankBodyAndGoesBack()
	{
		Host.Start("RobotType");
		Assert.Contains("scene ManEditor", Host.Do("click Next"));
		GameObject body = GameObject.Find("/Body");
		Assert.NotNull(body.GetComponent<BodyState>());
		Assert.NotNull(GameObject.Find("/Body/Shoulder").GetComponent<ShoulderObj>());
		Host.Restart("RobotType");
		Assert.Contains("scene mainmenu", Host.Do("click Back"));
	}

	// Takes a part from the rack and attaches it where the mouse is on the part under it.
	public static GameObject Attach(string part, string onto)
	{
		// The first press and release picks the part from the rack and the second drops it on the
		// target; the result is looked up as a child named after the part, so it comes back null
		// if the drop attached it elsewhere.
		Host.Do("mouse Building/Weapon Racks/tank(Clone)/" + part, "press", "up", "mouse " + onto, "press", "up");
		return GameObject.Find(onto + "/" + part);
	}

	[Fact]
	public void PartsAttachJoinAndDeleteWithTheirPoints()
	{
		Host.Start("ManEditor");
		MainUI ui = GameObject.Find("/Main Camera").GetComponent<MainUI>();
		GameObject sword = Attach("Sword", "/Body/Shoulder");
		int cost = sword.GetComponent<BasicObj>().points;
		Assert.True(cost > 0);
		// The budget starts at 100 and attaching the sword takes exactly its own points off it.
		Assert.Equal(100 - cost, ui.points);
		Assert.Equal(GameObject.Find("/Body/Shoulder").transform, sword.GetComponent<AttachObj>().parent);
		Host.Do("click Add joint");
		Assert.NotNull(sword.GetComponent<Rotator>());
		Host.Do("click Remove joint");
		Assert.Null(sword.GetComponent<Rotator>());

		GameObject cannon = Attach("Cannon", "/Body/Shoulder/Sword");
		Host.Do("click Mouse1", "key F");
		Assert.Equal(KeyCode.F, cannon.GetComponent<Weapon>().keyCode);
		Host.Do("click Delete");
		Assert.True(cannon == null);
		// After the cannon is deleted, picking a sword onto the shoulder and then pressing and
		// releasing button 1 leaves the points at the one-sword total.
		Host.Do("mouse Body/Shoulder", "press", "up", "mouse Building/Weapon Racks/tank(Clone)/Sword", "press", "up", "press 1", "up 1");
		Assert.Equal(100 - cost, ui.points);
		// Deleting with the shoulder selected also refunds the sword attached below it, bringing
		// the budget back to 100.
		Host.Do("mouse Body/Shoulder", "press", "up", "click Delete");
		Assert.Equal(100, ui.points);

		// A negative budget makes Save show a refusal box instead of saving.
		ui.points = -1;
		Assert.Contains("Box \"Not enough points\"", Host.Do("click Save", "gui"));
	}

	[Fact]
	public void AnimationFramesHoldPosesAndPlayTurnsTheJoints()
	{
		Host.Start("ManEditor");
		GameObject sword = Attach("Sword", "/Body/Shoulder");
		// After this sequence, which ends with a click at screen point 500,108, the named
		// animation holds two frames.
		Host.Do("click Add joint", "click Edit animations", "frames 30", "click Add animation", "click TimeAnim",
			"click Change name", "type swing", "click OK", "mouse 500 108", "press", "up");
		TimeAnim anim = GameObject.Find("/Body").GetComponent<AnimSet>().timeAnims[0];
		Assert.Equal("swing", anim.name);
		Assert.Equal(2, anim.frames.Count);
		// Dragging the rotate ball to 600,500 turns the sword's joint in the selected frame, and
		// the later clicks set that frame's foot state and the animation's key and super flag.
		Host.Do("mouse /Body/Sword", "press", "up", "mouse /RotateBall", "press", "mouse 600 500", "up",
			"click Stay", "click Forward", "click Mouse0", "key G", "click Super");
		Rotator joint = sword.GetComponent<Rotator>();
		// Each frame stores joint states in the same order as the animation's allJoints list, so
		// this index picks the sword's joint in both frames.
		int j = anim.allJoints.IndexOf(joint);
		Assert.NotEqual(anim.frames[0].allJoints[j].angle, anim.frames[1].allJoints[j].angle);
		Assert.Equal(FootState.Foward, anim.frames[1].footState);
		Assert.Equal(KeyCode.G, anim.keyCode);
		Assert.True(anim.boolSuper);

		Quaternion before = joint.rotation;
		Rigidbody shoulder = GameObject.Find("/Body/Shoulder").rigidbody;
		Host.Do("click Play animation", "frames 40");
		Assert.NotEqual(before, joint.rotation);
		Assert.NotEqual(Vector3.zero, shoulder.velocity);

		// The first Delete removes one frame and Delete 2 removes the whole animation.
		Host.Do("click Delete");
		Assert.Single(anim.frames);
		Host.Do("click Delete 2");
		AnimSet animSet = GameObject.Find("/Body").GetComponent<AnimSet>();
		Assert.Empty(animSet.timeAnims);

		// a play that interrupts a running animation ends it: it counts as playing no more and its super state ends
		Host.Do("click Add animation", "click TimeAnim", "mouse 500 108", "press", "up", "click Super", "click Play animation",
			"click Play animation", "click Add animation", "click TimeAnim", "click Play animation", "frames 100");
		Assert.Equal(0, animSet.playingNum);
		Assert.False(animSet.member.boolSuper);
	}

	// A sword on a joint holding a cannon fired by F, with one animation on key G.
	static void BuildRobot()
	{
		Attach("Sword", "/Body/Shoulder");
		Host.Do("click Add joint");
		Attach("Cannon", "/Body/Sword");
		Host.Do("click Mouse1", "key F", "click Edit animations", "frames 30", "click Add animation", "click TimeAnim",
			"click Mouse0", "key G", "click Edit parts", "frames 30");
	}

	[Fact]
	public void SavedRobotLoadsBackTheSame()
	{
		Host.Start("ManEditor");
		BuildRobot();
		// The robots folder is expected to hold only this save afterwards, written with the .be5
		// extension.
		Host.Do("click Save", "type bot", "click OK");
		string[] files = System.IO.Directory.GetFiles("robots");
		Assert.Single(files);
		Assert.Contains(".be5", files[0]);

		// Restarting clears the built robot, so everything checked below must come from the loaded
		// file.
		Host.Restart("ManEditor");
		Host.Do("click Load", "click bot", "click OK");
		GameObject sword = GameObject.Find("/Body/Sword");
		Assert.NotNull(sword.GetComponent<Rotator>());
		Assert.Equal(KeyCode.F, GameObject.Find("/Body/Sword/Cannon").GetComponent<Weapon>().keyCode);
		Assert.Single(GameObject.Find("/Body").GetComponent<AnimSet>().timeAnims);
		Assert.Equal(GameObject.Find("/Body/Shoulder").transform, sword.GetComponent<AttachObj>().parent);
	}

	[Fact]
	public void TestStateDrivesTheRobotUntilItLeavesThePlatform()
	{
		Host.Start("ManEditor");
		BuildRobot();
		Attach("RocketLauncher", "/Body/Shoulder");
		Host.Do("click Mouse1", "key H", "click Edit animations", "click TimeAnim", "click Stay", "click Rush left",
			"click Test your design", "frames 30");
		Rigidbody shoulder = GameObject.Find("/Body/Shoulder").rigidbody;
		// The disabled marker is stripped first so the check only passes for an enabled RobotUI.
		Assert.Contains("RobotUI", Host.Do("show /Main Camera").Replace("RobotUI (disabled)", string.Empty));
		Host.Do("axis Vertical 1", "frames 5", "axis Vertical 0");
		Assert.NotEqual(Vector3.zero, shoulder.velocity);
		// a rush to the left goes the way a walk to the left does
		Vector3 before = shoulder.velocity;
		Host.Do("key G");
		// Rotating forward by rotY about the up axis gives the direction the velocity change is
		// compared against.
		Vector3 left = Quaternion.AngleAxis(GameObject.Find("/Body").GetComponent<RobotMove>().rotY, Vector3.up) * Vector3.forward;
		Assert.True(Vector3.Dot(shoulder.velocity - before, left) > 0);
		Host.Do("key F");
		Assert.NotNull(GameObject.Find("CannonBall(Clone)"));
		// each of the three rockets explodes once: a second hit and its timer find it spent
		Host.Do("key H", "collide Rocket(Clone) /Body/Shoulder 5", "collide Rocket(Clone) /Body/Shoulder 5", "frames 350");
		// Explosions are counted by name across every Transform in the scene.
		Assert.Equal(3, System.Array.FindAll(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "simpleExplosion(Clone)").Length);
		// each animation played heats the robot by 10; once the heat bar is full it is refused
		for (int i = 0; i < 14; i++)
		{
			Host.Do("key G");
		}
		// Play is called directly, so false here is the refusal itself.
		Assert.False(GameObject.Find("/Body").GetComponent<AnimSet>().timeAnims[0].Play());
		// Touching the platform trigger ends the test drive and re-enables the editor's MainUI.
		Host.Do("trigger /Body/Shoulder /PlatformTrigger");
		Assert.True(GameObject.Find("/Main Camera").GetComponent<MainUI>().enabled);
		Host.Do("key Menu");
		Assert.Contains("scene RobotType", Host.Do("click OK"));
	}
}
