/*
 * Bullet that explodes on its first collision or after six seconds, whichever comes first. Explode
 * spawns simpleExplosion, stops the particle emitter and hides the mesh. It then disables the
 * component so later calls return early and destroys the object two seconds later. FindBody
 * returns the robot stored in teamMember, which Weapon.Fire assigns, instead of searching parents.
 */
using UnityEngine;
using System.Collections;

public class Rocket : BulletObj
{
	public GameObject simpleExplosion;
	Rigidbody rigid;

	public override void Start()
	{
		if(boolStart)
			return;
		
		base.Start();

		rigid = rigidbody;

		StartCoroutine(Explode(6));

		// The constant thrust starts only once the rocket is set up.
		GetComponent<ConstantForce>().enabled = true;
	}

	public override Transform FindBody()
	{
		if(!teamMember)
			return null;
		else
			return teamMember.transform;
	}

	protected override void OnCollisionEnter(Collision collisionInfo)
	{
		base.OnCollisionEnter(collisionInfo);
		// Hit handling runs before the explosion disables the component.
		Explode();
	}

	void Explode()
	{
		// Disabled by the first explosion; the timer or a later collision must not explode it again.
		if(!enabled)
			return;
		Instantiate(simpleExplosion, transform.position, transform.rotation);
		GetComponent<ParticleEmitter>().emit = false;
		GetComponent<MeshRenderer>().enabled = false;
		enabled = false;
		Destroy(gameObject, 2);
	}

	IEnumerator Explode(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		Explode();
	}

	public override bool OnCollide(Collision collisionInfo, GameObj other)
	{
		//在线
		if(CrossScene.Instance().boolOnline && !bodyMove.boolControl)
			return false;

		base.OnCollide(collisionInfo, other);
		// Returns true whether or not the base hit succeeded.
		return true;
	}
}
