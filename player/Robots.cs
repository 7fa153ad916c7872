// The player's robot scenes (ManEditor, RobotSelect, NetGame) and the "tank" robot type's prefabs, built in code with blank
// placeholder art. Inspector data only; no game logic.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

public static partial class Scenes
{
	// Where WeaponRack.Start puts the robot's body.
	static readonly Vector3 stand = new Vector3(-11.09622f, -13.81719f, 62.34995f);

	static void ManEditor()
	{
		// MainUI, EditorCamera and the two blur effects stay enabled; the six dialogs and windows
		// named again start disabled.
		GameObject cam = Off(Camera(typeof(MainUI), typeof(EditorCamera), typeof(FileDlg), typeof(MessageDlg), typeof(QuestionDlg),
			typeof(RenameDlg), typeof(KeyCodeUI), typeof(RobotUI), typeof(BlurEffect), typeof(MotionBlur)),
			typeof(FileDlg), typeof(MessageDlg), typeof(QuestionDlg), typeof(RenameDlg), typeof(KeyCodeUI), typeof(RobotUI));
		EditorCam(cam, 10);
		// where EditorCamera settles: 10 in front of the shoulder, looking at it
		cam.transform.position = stand + new Vector3(0, 1, 10);
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		Icons();
		// One tank is built and used twice, so the rack's boxes take their names from the same
		// part prefabs CreateManage holds.
		GameObject tank = TankParts();
		Make("CreatingObjs", null, typeof(CreateManage)).GetComponent<CreateManage>().prefabs = new List<GameObject> { tank };

		GameObject building = Make("Building", null);
		building.transform.position = stand + new Vector3(4, 0, 0);
		GameObject racks = Make("Weapon Racks", building.transform, typeof(WeaponRack));
		racks.GetComponent<WeaponRack>().robTypes = new List<GameObject> { Rack(tank.GetComponent<RobotParts>()) };
		// Both clips are 0.5 long and have no curves.
		Animation anim = racks.AddComponent<Animation>();
		foreach (string clip in new string[] { "WeaponDown", "WeaponUp" })
		{
			AnimationClip c = new AnimationClip();
			c.length = 0.5f;
			anim.AddClip(c, clip);
		}

		Visual("Grid", null, stand + new Vector3(0, 0.01f, 0), new Vector3(20, 0.01f, 20));
		// The zone sits 8 below the stand, 60 by 4 by 60, and its PlatformTrigger starts disabled.
		Off(Zone("PlatformTrigger", stand + new Vector3(0, -8, 0), new Vector3(60, 4, 60), typeof(PlatformTrigger)), typeof(PlatformTrigger));
		// A 1-high box centred 0.5 below the stand has its top exactly at the stand's height.
		Box("Platform", null, stand + new Vector3(0, -0.5f, 0), new Vector3(4, 1, 4));
		CommonPrefabsObj();
		ForcePlane();
		Box("RotateBall", null, Vector3.zero, Vector3.one * 1.5f, typeof(RotateBall));
		Visual("SelectCube", null, Vector3.zero, Vector3.one, typeof(SelectCube));
		Visual("MouseDragPlane", null, Vector3.zero, new Vector3(4, 0.01f, 4), typeof(MouseDragPlane));
	}

	static void RobotSelect()
	{
		GameObject cam = Off(Camera(typeof(SelectRobotUI), typeof(RobotAnimsUI)), typeof(RobotAnimsUI));
		cam.transform.position = new Vector3(0, 5, 12);
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		Box("Boards", null, Vector3.zero, new Vector3(6, 0.5f, 6), typeof(RobotViewPlatform));
		// Each scene builds its own tank prefabs rather than sharing ManEditor's.
		Make("CreatingObjs", null, typeof(CreateManage)).GetComponent<CreateManage>().prefabs = new List<GameObject> { TankParts() };
		CommonPrefabsObj();
	}

	// RobotUI stays enabled here: nothing in the game enables it, and RobotMove's camera reads RobotUI.Instance().
	static void NetGame()
	{
		// ScoreUI and NetGameMenu start disabled; RobotUI and the rest stay on.
		GameObject cam = Off(Camera(typeof(NetGameUI), typeof(ScoreUI), typeof(Chat), typeof(TransferManager), typeof(NetGameMenu),
			typeof(RobotUI), typeof(BlurEffect), typeof(MotionBlur), typeof(NetworkView)),
			typeof(ScoreUI), typeof(NetGameMenu));
		NetGameUI ui = cam.GetComponent<NetGameUI>();
		// PlanePrefab builds a new plane with all its block prefabs just for this scene.
		ui.planePrefab = PlanePrefab();
		GameObject birth = Make("NetBirthPoint", null, typeof(NetBirthPoint), typeof(NetworkView));
		// Each NetworkView observes the component beside it, set before the object becomes a
		// prefab.
		birth.GetComponent<NetworkView>().observed = birth.GetComponent<NetBirthPoint>();
		ui.birthPrefab = Runtime.MakePrefab(birth);
		GameObject random = Visual("RandomBirth", null, Vector3.zero, Vector3.one, typeof(RandomBirth), typeof(NetworkView));
		random.GetComponent<RandomBirth>().team = Team.Red;
		random.GetComponent<NetworkView>().observed = random.GetComponent<RandomBirth>();
		ui.randomBirthPrefab = Runtime.MakePrefab(random);
		Make("CreatingObjs", null, typeof(CreateManage)).GetComponent<CreateManage>().prefabs = new List<GameObject> { TankParts() };
		CommonPrefabsObj();
		GameObject births = Make("DefaultBirth", null);
		// Team start points: blue at x -10, red at x 10, both 5 up.
		Make("Blue", births.transform).transform.position = new Vector3(-10, 5, 0);
		Make("Red", births.transform).transform.position = new Vector3(10, 5, 0);
		// The dead zone lies 20 below, 400 wide each way.
		Zone("DeadZone", new Vector3(0, -20, 0), new Vector3(400, 4, 400), typeof(DeadZone));
		ForcePlane();
	}

	// The "tank" robot type: its body and one part of each kind, named as CreatePrefab and the robot files name them.
	public static GameObject TankParts()
	{
		// The two explosions are made once and shared by the cannon ball, the rocket and the
		// body's RobotMember.
		GameObject explosion = Runtime.MakePrefab(Explosion("explosion"));
		GameObject simple = Runtime.MakePrefab(Explosion("simpleExplosion"));
		RobotParts parts = Make("tank", null, typeof(RobotParts)).GetComponent<RobotParts>();
		parts.bodyPrefab = Runtime.MakePrefab(TankBody(explosion));
		parts.prefabs = new List<GameObject>();

		// Part decides window and objtype from cls, so Melee and Gun only add their own field.
		parts.prefabs.Add(Part("Shield", typeof(Shield), 10));
		Melee(parts.prefabs, "Sword", typeof(Sword), 20);
		Melee(parts.prefabs, "Axe", typeof(Axe), 20);
		Melee(parts.prefabs, "Hammer", typeof(Hammer), 20);
		Melee(parts.prefabs, "Magnet", typeof(Magnet), 15);
		Melee(parts.prefabs, "Absorber", typeof(Absorber), 15);

		GameObject ball = Bullet("CannonBall", typeof(CannonBall));
		CannonBall cb = ball.GetComponent<CannonBall>();
		cb.explosion = explosion;
		cb.simpleExplosion = simple;
		cb.damageRange = 3;
		Gun(parts.prefabs, "Cannon", typeof(Cannon), 30, Runtime.MakePrefab(ball));
		GameObject rocket = Bullet("Rocket", typeof(Rocket));
		rocket.GetComponent<Rocket>().simpleExplosion = simple;
		rocket.AddComponent<ConstantForce>().enabled = false;
		Gun(parts.prefabs, "RocketLauncher", typeof(RocketLauncher), 30, Runtime.MakePrefab(rocket));
		Particle(Gun(parts.prefabs, "MachineGun", typeof(MachineGun), 25, Runtime.MakePrefab(Bullet("Bullet", typeof(BulletObj)))));
		Particle(Gun(parts.prefabs, "Thrust", typeof(Thrust), 15, null)).GetComponent<Weapon>().strength = 20;
		// Particle returns the gun, so Find reaches the "particle" child it just made.
		GameObject flame = Particle(Gun(parts.prefabs, "Flamethrower", typeof(Flamethrower), 25, null)).transform.Find("particle").gameObject;
		flame.AddComponent<Flame>();
		BoxCollider fc = flame.AddComponent<BoxCollider>();
		fc.isTrigger = true;
		// Centred 2 ahead of the emitter and 3 long, the trigger covers z 0.5 to 3.5 in the
		// emitter's space, which is 0 to 3 in the gun's since the emitter sits at -0.5.
		fc.center = new Vector3(0, 0, 2);
		fc.size = new Vector3(1, 1, 3);
		GameObject scabbard = Gun(parts.prefabs, "Scabbard", typeof(Scabbard), 20, null);
		scabbard.AddComponent<AudioSource>();
		// A 2-long trigger centred at z 1 reaches from the scabbard's middle to 2 in front.
		GameObject cut = Box("cut", scabbard.transform, new Vector3(0, 0, 1), new Vector3(0.2f, 0.2f, 2), typeof(Animation), typeof(MeleeObj));
		cut.GetComponent<BoxCollider>().isTrigger = true;
		cut.GetComponent<MeleeObj>().objtype = GameObjType.Melee;
		cut.GetComponent<MeleeObj>().damageRate = 1;
		foreach (string clip in new string[] { "dragger", "dragger back" })
		{
			AnimationClip c = new AnimationClip();
			c.length = 0.3f;
			cut.animation.AddClip(c, clip);
		}

		// Prefabs are made only now because Flamethrower and Scabbard got children after Gun put
		// them in the list; each entry is replaced by what MakePrefab returns.
		for (int i = 0; i < parts.prefabs.Count; i++)
		{
			parts.prefabs[i] = Runtime.MakePrefab(parts.prefabs[i]);
		}
		return Runtime.MakePrefab(parts.gameObject);
	}

	static GameObject TankBody(GameObject explosion)
	{
		GameObject body = Make("TankBody", null, typeof(BodyState), typeof(RobotMember), typeof(RobotMove), typeof(AnimSet),
			typeof(TimeAnimUI), typeof(AnimSetUI), typeof(FrameUI), typeof(NetworkView), typeof(NetworkInterpolatedTransform), typeof(AudioSource));
		body.tag = "Body";
		// The three UI components and NetworkInterpolatedTransform start disabled; the UI ones are
		// filled anyway.
		Off(body, typeof(TimeAnimUI), typeof(AnimSetUI), typeof(FrameUI), typeof(NetworkInterpolatedTransform));
		Fill(body.GetComponent<TimeAnimUI>());
		Fill(body.GetComponent<AnimSetUI>());
		Fill(body.GetComponent<FrameUI>());
		RobotMember member = body.GetComponent<RobotMember>();
		member.maxHealth = 100;
		member.explosion = explosion;
		// The shoulder box sits 1 up inside the body and carries its own Rigidbody.
		GameObject shoulder = Box("Shoulder", body.transform, new Vector3(0, 1, 0), new Vector3(1.6f, 1, 1),
			typeof(ShoulderObj), typeof(AttachObj), typeof(ObjUI), typeof(Rigidbody), typeof(ShoulderRotator));
		Off(shoulder, typeof(ObjUI));
		return body;
	}

	// A part: AttachObj, its window (disabled), its class, a blank mesh, a box collider and its point cost.
	static GameObject Part(string name, Type cls, int points)
	{
		// Weapon types get WeaponUI and everything else ObjUI; either way the window starts
		// disabled.
		Type ui = typeof(Weapon).IsAssignableFrom(cls) ? typeof(WeaponUI) : typeof(ObjUI);
		GameObject go = Box(name, null, Vector3.zero, new Vector3(0.5f, 0.5f, 1), typeof(AttachObj), ui, cls);
		Off(go, ui);
		// cls or AttachObj must be a BasicObj and a GameObj, or these lookups return null and
		// throw.
		go.GetComponent<BasicObj>().points = points;
		// Parts of a MeleeObj type are marked Melee and the rest Body; Bullet sets Bullet on its
		// own objects.
		go.GetComponent<GameObj>().objtype = typeof(MeleeObj).IsAssignableFrom(cls) ? GameObjType.Melee : GameObjType.Body;
		return go;
	}

	static void Melee(List<GameObject> list, string name, Type cls, int points)
	{
		GameObject go = Part(name, cls, points);
		// cls must be a MeleeObj type for this lookup to find it.
		go.GetComponent<MeleeObj>().damageRate = 1;
		list.Add(go);
	}

	static GameObject Gun(List<GameObject> list, string name, Type cls, int points, GameObject bullet)
	{
		GameObject go = Part(name, cls, points);
		// bullet may be null, as for Thrust, Flamethrower and Scabbard.
		go.GetComponent<Weapon>().bulletType = bullet;
		list.Add(go);
		return go;
	}

	// The emitter child "particle" that Thrust opens and closes, and Thrust's cost per physics step (a full bar lasts 4 s).
	static GameObject Particle(GameObject go)
	{
		go.GetComponent<Weapon>().energyCost = 0.5f;
		// The part is 1 long, so z -0.5 puts the emitter on its back face.
		Make("particle", go.transform, typeof(ParticleEmitter)).transform.localPosition = new Vector3(0, 0, -0.5f);
		return go;
	}

	static GameObject Bullet(string name, Type cls)
	{
		GameObject go = Box(name, null, Vector3.zero, Vector3.one * 0.3f, typeof(Rigidbody), typeof(ParticleEmitter), cls);
		go.GetComponent<GameObj>().objtype = GameObjType.Bullet;
		// cls must be found as both a GameObj and a MeleeObj, or one of these lines throws.
		go.GetComponent<MeleeObj>().damageRate = 1;
		return go;
	}

	// The rack of a robot type: one box a part, named after it, right under the rack's root (WeaponRack.Update).
	static GameObject Rack(RobotParts parts)
	{
		GameObject rack = Make("tank", null);
		for (int i = 0; i < parts.prefabs.Count; i++)
		{
			// Three boxes to a row, 1.1 apart, with rows going down from 3.3: part 4 lands at
			// (1.1, 2.2), and the tank's 12 parts fill four rows down to y 0.
			Box(parts.prefabs[i].name, rack.transform, new Vector3(i % 3 * 1.1f, 3.3f - i / 3 * 1.1f, 0), Vector3.one * 0.8f);
		}
		return Runtime.MakePrefab(rack);
	}

	// What shells, rockets and dying robots leave: particles and the ForceWave's trigger, as wide as its reach (radius 10).
	static GameObject Explosion(string name)
	{
		return Zone(name, Vector3.zero, Vector3.one * 20, typeof(ParticleEmitter), typeof(ForceWave));
	}

	// A trigger box out of the mouse's way (layer Ignore Raycast).
	static GameObject Zone(string name, Vector3 pos, Vector3 size, params Type[] comps)
	{
		GameObject go = Make(name, null, comps);
		go.layer = 2;
		go.transform.position = pos;
		// The comps are added before the collider, which is then made a trigger of the given size.
		BoxCollider c = go.AddComponent<BoxCollider>();
		c.size = size;
		c.isTrigger = true;
		return go;
	}

	static void CommonPrefabsObj()
	{
		CommonPrefabs cp = Make("CommonPrefabs", null, typeof(CommonPrefabs)).GetComponent<CommonPrefabs>();
		// The burn and cold overlays are unit cubes; the halos are flat 2 by 2 slabs, 0.05 thick.
		cp.bodyBurn = Runtime.MakePrefab(Visual("bodyBurn", null, Vector3.zero, Vector3.one));
		cp.bodyCold = Runtime.MakePrefab(Visual("bodyCold", null, Vector3.zero, Vector3.one));
		cp.blueHalo = Runtime.MakePrefab(Visual("blueHalo", null, Vector3.zero, new Vector3(2, 0.05f, 2)));
		cp.redHalo = Runtime.MakePrefab(Visual("redHalo", null, Vector3.zero, new Vector3(2, 0.05f, 2)));
	}

	static void ForcePlane()
	{
		GameObject plane = Visual("ForcePlane", null, Vector3.zero, Vector3.one);
		// The arrow is a thin bar 1 long along z, a child of the plane.
		Visual("arrow", plane.transform, Vector3.zero, new Vector3(0.1f, 0.1f, 1));
	}
}
