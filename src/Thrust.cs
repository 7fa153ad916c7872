/*
 * Weapon that, while on, spends energyCost of the robot's energy each physics step and runs
 * TakeEffect. By default this pushes the robot against the part's forward direction. Holding
 * keyCode keeps it on, Fire toggles it, and it turns itself off when energy runs short. Open and
 * Close show or hide the particle child and, when online and in control, tell other peers by RPC.
 */
using UnityEngine;

public class Thrust : Weapon
{
	protected GameObject emitter;
	bool boolEnable;

	public Thrust()
	{
	}

	public override void Start()
	{
		if(boolStart)
			return;

		base.Start();

		emitter = trans.Find("particle").gameObject;
		// Every thruster starts off.
		Close();
	}

	public override void Update()
	{
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return;

		if(bodyMove && bodyMove.boolControl)
		{
			if(Input.GetKeyDown(keyCode))
			{
				Open();
			}
			else if(Input.GetKeyUp(keyCode))
			{
				Close();
			}
		}
	}

	public override GameObject Fire()
	{
		if(boolEnable)
			Close();
		else
			Open();
			
		return null;
	}

	protected override void FixedUpdate()
	{
		base.FixedUpdate();

		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return;

		if(boolEnable)
		{
			// With energyCost 10 and 35 energy, three steps run (35, 25, 15 → 5), and the fourth
			// step closes the thruster.
			if(member.energy < energyCost)
			{
				Close();
			}
			else
			{
				member.DamageEnergy(energyCost);
				TakeEffect();
			}
		}
	}

	protected virtual void TakeEffect()
	{
		// The push has size strength and points against the part's local forward direction.
		bodyMove.Push(-strength * trans.TransformDirection(Vector3.forward));
	}

	public virtual void Open()
	{
		if(CrossScene.Instance().boolOnline && bodyMove.boolControl)
		{
			net.RPC("RPCOpenThrust", RPCMode.Others, partIndex);
			print("RPCOpenThrust");
		}
			
		
		boolEnable = true;
		if(emitter)
		{
			emitter.active = true;
		}
	}

	public virtual void Close()
	{
		if(CrossScene.Instance().boolOnline && bodyMove.boolControl)
			net.RPC("RPCCloseThrust", RPCMode.Others, partIndex);
		boolEnable = false;
		if(emitter)
		{
			emitter.active = false;
		}
	}
}
