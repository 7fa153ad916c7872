/*
 * Shell that explodes on its first collision. It gathers every collider within damageRange,
 * damages stone blocks and heats enemy body parts more strongly the closer they are, and sets the
 * shooter's focus enemy. It then spawns a full or simple explosion depending on camera distance,
 * hides itself and is destroyed two seconds later. Online, block damage is applied only by the
 * shooter's owner and heat only by each part's owner.
 */
using UnityEngine;

/// <summary>
/// 火炮炮弹的显示以及火炮炮弹的对象行为，添加了自己的表现对象，半径
/// </summary>
public class CannonBall : BulletObj
{
    public GameObject explosion;

    public GameObject simpleExplosion;

    #region implemented abstract members of GameObj
    public float damageRange;

    /// <summary>
    /// Set by Cannon.Fire and returned by FindBody.
    /// </summary>
    public Transform body;

    public Collider[] colliders;

	
	public CannonBall(){}
	
	public override void Start ()
	{
		if( boolStart ){
			return;
		}

		base.Start();

	}
	
	public override Transform FindBody ()
	{
		return this.body;
	}

	#endregion

	protected override void OnCollisionEnter( Collision collisionInfo )
	{
        // The shell disables itself at the end, so later hits are ignored and it explodes only
        // once.
        if (!boolStart || !enabled)
        {
            return;
        }

		this.colliders = Physics.OverlapSphere( this.transform.position, this.damageRange );

		foreach( Collider collider in this.colliders )
        {
			if( this.collider == collider )
            {
				continue;
			}
			BodyObj body = collider.GetComponent< BodyObj >();
			if( !body )
            {
                StoneBlock stoneBlock = collider.GetComponent<StoneBlock>();
                if (stoneBlock)
                {
                    // Online, only the peer that owns the shooter damages blocks and reports
                    // breaks.
                    if (CrossScene.Instance().boolOnline && !this.teamMember.net.isMine)
                    {
                        continue;
                    }
                    float distance = (this.transform.position - collider.transform.position).magnitude;
                    // Damage falls off with distance. For example, rates of 1 and 2 at distance
                    // 0.9 give 10*1*2/1.0 = 20; a shell with no teamMember takes the rate 1.
                    if (stoneBlock.OnDamage(10 * (teamMember ? teamMember.damageRate : 1) * damageRate/ (0.1f + distance)))
                    {
                        if (CrossScene.Instance().boolOnline)
                        {
                            // OthersBuffered also delivers the break to peers that join later.
                            stoneBlock.plane.GetComponents<NetworkView>()[0].RPC("RPCStoneBlockBreak", RPCMode.OthersBuffered, (int)stoneBlock.posX, (int)stoneBlock.posY, (int)stoneBlock.posZ);
                        }
                    }

                }
                continue;
            }

			Transform trans = body.FindBody();

			if( !trans ){
				continue;
			}
			TeamMember member = trans.GetComponent< TeamMember >();
			// A shell with no teamMember heats every body part; otherwise it heats only other
			// teams' parts.
			if( this.teamMember == null || this.teamMember.team != member.team ){
				float distance = ( this.transform.position - collider.transform.position ).magnitude;
				// Measured between the shell and the collider's transform, so a part that touches
				// the sphere but whose transform is farther than damageRange is skipped.
				if( distance < this.damageRange )
                {
                    if ((CrossScene.Instance().boolOnline && ((body.net.isMine) == true) ) || (!CrossScene.Instance().boolOnline))
					    body.Heat( this.damageRate / ( 0.1f + distance ) );
					
					// The focus enemy is set on every peer, whoever owns the part.
					if( this.teamMember ){
						this.teamMember.focusEnemy = member;
					}
				}
			}

		}
		// A sqrMagnitude of 400 means within 20 units of cam.
		if( ( this.transform.position - this.cam.position ).sqrMagnitude < 400 ){
			Object.Instantiate( this.explosion,this.transform.position, this.transform.rotation );
		}
		else{
			Object.Instantiate( this.simpleExplosion, this.transform.position, this.transform.rotation );
		}
		this.GetComponent< ParticleEmitter >().emit = false;
		this.GetComponent< MeshRenderer >().enabled = false;
		// Becoming a trigger and disabling itself stop further collision handling. The object
		// stays for 2 seconds before it is destroyed.
		this.GetComponent< Collider >().isTrigger = true;
		this.enabled = false;
		Object.Destroy( this.gameObject, 2 );
	}
}
