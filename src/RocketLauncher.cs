/*
 * Fires bulletNum rockets in a horizontal fan spread evenly over angleRange degrees. Each pair is
 * then set to ignore collisions with each other, so the rockets cannot hit one another.
 */
using UnityEngine;

public class RocketLauncher : Weapon
{
	public int bulletNum = 3;
	float angleRange = 20;

	public override GameObject Fire(Vector3 pos, Quaternion rot)
	{
		Collider[] cds = new Collider[bulletNum];
		for(int i = 0; i < bulletNum; i++)
		{
			// The angle is applied about the rotation's own up axis. With 3 bullets over 20
			// degrees, the offsets are about -6.67, 0 and +6.67.
			Quaternion newrot = rot * Quaternion.AngleAxis(-angleRange / 2 + (i + 0.5f) / bulletNum * angleRange, Vector3.up);
			GameObject gobj = base.Fire(pos, newrot);
			cds[i] = gobj.collider;
		}
		for(int i = 0; i < bulletNum - 1; i++)
		{
			for(int j = i + 1; j < bulletNum; j++)
			{
				Physics.IgnoreCollision(cds[i], cds[j]);
			}
		}
		// No single bullet is returned.
		return null;
	}
}
