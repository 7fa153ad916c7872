/*
 * Thrust variant whose effect fires a gun instead of pushing. TakeEffect waits needHeatTime
 * seconds after Open before firing starts. It then casts a forward ray at most once every
 * shootElapse seconds, up to shootRang.
 */
using UnityEngine;

public class MachineGun : Thrust
{
	public MachineGun()
	{
	}

	float openTime;
	bool startFire;

	protected override void TakeEffect()
	{
		// If the gun is opened at time 5, shooting starts on the first step after time 7.
		if(!startFire)
		{
			if(Time.time - openTime > needHeatTime)
			{
				startFire = true;
			}
		}
		else
		{
			ShootBullet();
		}
	}

	float lastShootTime;

	float needHeatTime = 2, shootElapse = 0.2f, damgeElapse = 1.0f;
	float shootRang = 10;

	public override void Open()
	{
		base.Open();
		openTime = Time.time;
	}

	public override void Close()
	{
		base.Close();
		// Clearing startFire makes the next Open warm up again.
		startFire = false;
	}

	void ShootBullet()
	{
		if(Time.time - lastShootTime > shootElapse)
		{
			lastShootTime = Time.time;
			Vector3 pos;

			// The ray starts two mesh depths ahead along the part's local z axis.
			pos = trans.localToWorldMatrix.MultiplyPoint3x4(new Vector3(0, 0, 2*GetComponent<MeshFilter>().mesh.bounds.size.z));

			RaycastHit hitInfo;
			if(Physics.Raycast(pos, trans.localToWorldMatrix.MultiplyVector(Vector3.forward), out hitInfo, shootRang))
			{
			}
		}
	}
}
