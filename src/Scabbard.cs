/*
 * Weapon whose Fire toggles the blade, the child collider named cut, between drawn and sheathed.
 * While drawn, power drains at coldRate per second, and at 50 or below the blade goes inactive.
 * While sheathed, power refills at fillRate, and above 50 the blade becomes active again. Online,
 * only the controlling machine runs this and sends RPCs for the changes.
 */
using UnityEngine;

public class Scabbard : Weapon
{
	public Collider dragger;
	bool boolOut;

	public AudioClip drawClip;
	public AudioClip backClip;

	//充能速率
	public float fillRate = 5;
	//冷却速率
	public float coldRate = 20;

	/// <summary>
	/// Kept between 0 and 100.
	/// </summary>
	float power = 100;
	bool boolActive = true;

	public Scabbard()
	{
	}

	void Awake()
	{
		dragger = transform.Find("cut").GetComponent<BoxCollider>();
		dragger.renderer.material.color = new Color(1, 0.4117647f, 0, 1);
	}

	protected override void FixedUpdate()
	{
		float deltaTime = Time.fixedDeltaTime;
		base.FixedUpdate();

		if(CrossScene.Instance().state == CrossScene.State.ManEditor && !dragger)
		{
			dragger = trans.Find("cut").GetComponent<BoxCollider>();
		}
		
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return;
		if(boolOut)
		{
			// From 100 at 20 per second, power reaches 50 after 2.5 s. From 0 at 5 per second, it
			// passes 50 after 10 s.
			power -= coldRate * deltaTime;
			power = Mathf.Max(0, power);
			if(boolActive && power <= 50)
				SetActive(false);
		}
		else
		{
			power += fillRate * deltaTime;
			power = Mathf.Min(100, power);
			if(!boolActive && power > 50)
				SetActive(true);
		}
	}

	public void SetActive(bool b)
	{
		if(CrossScene.Instance().boolOnline && bodyMove.boolControl)
			net.RPC("RPCScabbardSetActive", RPCMode.Others, partIndex, b);

		// Activating only restores the colour. The blade stays a trigger until Change draws it
		// again.
		if(b)
		{
			//调整material.color
			dragger.renderer.material.color = new Color(1, 0.4117647f, 0, 1);
		}
		else
		{
			// An inactive blade becomes a trigger.
			dragger.isTrigger = true;
			dragger.renderer.material.color = new Color(0.21568628f, 0.09019608f, 0, 0);
		}
		boolActive = b;
	}

	public override GameObject Fire()
	{
		boolOut = !boolOut;

		//在线
		if(CrossScene.Instance().boolOnline)
		{
			if(bodyMove.boolControl)
				net.RPC("RPCScabbardChange", RPCMode.All, partIndex, boolOut);
		}
		else
			Change(boolOut);
		return null;
	}

	public void Change(bool boolOut)
	{
		this.boolOut = boolOut;

		if(!boolOut)
		{
			// A sheathed blade is a trigger. A drawn blade becomes solid only while active.
			dragger.isTrigger = true;
			dragger.animation.Play("dragger back");
			if(!audio.isPlaying)
				audio.PlayOneShot(backClip);
		}
		else
		{
			if(boolActive)
				dragger.isTrigger = false;
			dragger.animation.Play("dragger");
			if(!audio.isPlaying)
				audio.PlayOneShot(drawClip);
		}
	}
}
