/*
 * Body part placed on the Shoulder layer outside the editor. It can be cut only once its robot's
 * health is zero or below. Breaking it first detaches every son listed in its BasicObj, then fits
 * its collider and cuts its own mesh.
 */
using UnityEngine;

public class ShoulderObj : BodyObj
{
	public ShoulderObj()
	{
	}

	public override void Start()
	{
		base.Start();

		//创建的时候
		if(CrossScene.Instance().state != CrossScene.State.ManEditor)
		{
			gameObject.layer = LayerMask.NameToLayer("Shoulder");
		}
	}

	public override void OnCut(float rate, Vector3 cut, Vector3 dirz)
	{
		// While the robot still has health, cuts are ignored.
		if(member.health > 0)
			return;

		base.OnCut(rate, cut, dirz);
	}

	//脱离胸部
	public override void BreakFromParent(Vector3 pos, Vector3 n)
	{
		// Unlike the GameObj version, the shoulder itself is neither reparented nor given a
		// Rigidbody, and no joint is removed.
		BasicObj bo = GetComponent<BasicObj>();
		foreach(BasicObj son in bo.sons)
		{
			// Sons use the parameterless overload, so they fall off uncut.
			son.GetComponent<GameObj>().BreakFromParent();
		}

		BoxCollider cd = GetComponent<BoxCollider>();
		if(cd)
		{
			Bounds bound = GetComponent<MeshFilter>().mesh.bounds;
			cd.center = bound.center;
			cd.size = bound.size;
		}
		else
		{
			Destroy(GetComponent<Collider>());
			gameObject.AddComponent<BoxCollider>();
		}

		GameObject other;
		//切割
		if(MeshCutter.Cut(gameObject, n, pos, out other))
		{
			other.transform.parent = FindBody();
			other.AddComponent<BoxCollider>();
			other.AddComponent<Rigidbody>();
			SkinnedMeshRenderer sr = FindBody().GetComponent<SkinnedMeshRenderer>();
			if(sr)
			{
				Transform[] bones = sr.bones;
				bones[boneIndex] = null;
				sr.bones = bones;
			}
		}
	}
}
