/*
 * A robot body part that keeps its own cut health and fire state on top of GameObj's temperature.
 * Cuts wear the health down until the part breaks off. Heating past burnPoint sets the part alight
 * with a flame overlay. While it burns, the robot loses burnDamageRate HP each second, and cooling
 * below burnPoint puts the fire out. Online, burn, extinguish, HP and break changes are sent as
 * RPCs instead of being applied directly, and fire changes are sent only from the side where
 * bodyMove.boolControl is set.
 */
using UnityEngine;

/// <summary>
/// 游戏物体，使用time来处理Burn与Cut，如果物体已经Burn或者Cut，将会通过corutine来执行后继操作
/// </summary>
public class BodyObj : GameObj 
{
	#region fields
	/// <summary>
	/// Part health for cutting only; it is separate from the robot's HP, which OnDamage and burning
	/// reduce.
	/// </summary>
	private float health;
	
	private bool boolCut;
	
	private bool boolBurn;
	
	/// <summary>
	/// Temperature above which Heat ignites the part; below it, FixedUpdate puts the fire out.
	/// </summary>
	private float burnPoint = 80;
	
	private float burnDamageRate = 1;
	
	/// <summary>
	/// Time of the last burn tick; ticks are at least 1 second apart.
	/// </summary>
	private float lastBurnDamageTime ;
	
    private GameObject flame;
	#endregion

	#region implemented abstract members of GameObj
    public BodyObj()
    {}

    public override void Start ()
    {
		// Skips set-up when boolStart is already set.
		if (boolStart)
        {
			return;
		}
		
		base.Start ();
		
		Transform body = FindBody();
		if (body)
        {
			// Example: maxHealth 500 gives part health 100. With no body, health stays 0, so the
			// first cut breaks the part.
			health = body.GetComponent< TeamMember >().maxHealth * 0.2f;
        }

        if (CrossScene.Instance().state != CrossScene.State.ManEditor) 
            gameObject.layer = LayerMask.NameToLayer("BodyObj");
	}
	#endregion

    #region non-abstract memebers
    /// <summary>
    /// Applies d to the robot's HP and d*damageTimeRate to bodyMove. Returns whether DamageHP
    /// reported death, or false when there is no body or member.
    /// </summary>
    public bool OnDamage(float d, float damageTimeRate)
    {
        Transform body = this.FindBody();

        if (!body) return false;

        bool dead = false;
        if (member)
            dead = member.DamageHP(d);

        if(bodyMove)
            bodyMove.Damage(d * damageTimeRate);

        return dead;
    }
	   
	public virtual void OnCut( float rate, Vector3 cut, Vector3 dirz )
    {
		// Robots that can't be cut, or are super, ignore cuts and keep their part health.
		if (!member.boolCanCut || member.boolSuper)
        {
			return;
		}

		this.boolCut = true;
		this.health -= rate;
		// Example: health 100 and rate 30 leave 70 and return. The fourth such cut clamps health
		// at 0 and breaks the part.
		this.health = Mathf.Max (0, this.health);

		if (this.health > 0)
        {
			return;
		}
        
		// The break direction is perpendicular to both cut and dirz. The break point is the mesh
		// bounds centre, taken into world space.
		Vector3 dir = Vector3.Cross( cut, dirz );	
		Bounds bounds = this.GetComponent< MeshFilter >().mesh.bounds;
		Vector3 pos = this.trans.localToWorldMatrix.MultiplyPoint3x4(bounds.center);

        if (CrossScene.Instance().boolOnline)
        {
            // RPCMode.All includes this peer, so online the break is not applied directly here.
            net.RPC("RPCCutDown", RPCMode.All, this.partIndex, pos, dir);
        }
        else
        {
		    this.BreakFromParent( pos, dir );
        }
	}

	public virtual void OnDizzy( float time ){
		
		// Super robots ignore stuns.
		if( member.boolSuper ){
			return;
		}
		if (CrossScene.Instance().boolOnline)
        {
			this.net.RPC( "RPCDizzy" , RPCMode.All, this.partIndex, time);
		}
        else
        {
            Dizzy(time);
        }
	}

    /// <summary>
    /// Stuns the AnimSet, if there is one, and RobotMove for time seconds.
    /// </summary>
    public void Dizzy(float time)
    {
        Transform body = this.FindBody();
        if (!body)
        {
            return;
        }

        AnimSet animset = body.GetComponent<AnimSet>();
        if (animset)
        {
            animset.Dizzy(time);
        }

        body.GetComponent<RobotMove>().Dizzy(time);
    }

	#endregion
	protected override void FixedUpdate ()
	{
		base.FixedUpdate ();

		// Putting the fire out comes first: a burning part that has cooled below burnPoint takes
		// no damage tick on that step.
		if (temprature < burnPoint && boolBurn )
        {
            if (CrossScene.Instance().boolOnline)
            {
                if(bodyMove.boolControl == true)
				    this.net.RPC( "RPCDisBurn", RPCMode.All, this.partIndex);
            }
            else
            {
                this.DisBurn();
            }
		}
		else if (boolBurn == true && Time.time - this.lastBurnDamageTime >= 1 && member && member.health - this.burnDamageRate > 0)
        {
			this.lastBurnDamageTime = Time.time;
            if (CrossScene.Instance().boolOnline)
            {
                if (bodyMove.boolControl == true)
                    this.net.RPC("RPCChangeHP", RPCMode.All, member.health - burnDamageRate);
            }
            else
            {
                member.DamageHP(burnDamageRate);
            }
		}
	}

	

	public void DisBurn ()
    {
		this.boolBurn = false;
		Object.Destroy( this.flame );
	}

	public override void Heat (float r)
	{
		base.Heat (r);
		// Ignites only when temperature is strictly above burnPoint. At exactly burnPoint the part
		// neither ignites nor goes out.
		if (temprature > burnPoint && boolBurn == false)
        {
            if (CrossScene.Instance().boolOnline)
            {
                if (bodyMove.boolControl == true)
				    this.net.RPC( "RPCBurn", RPCMode.All, this.partIndex);
            }
            else
            {
                this.Burn();
            }
		
		}
	}
	
	public void Burn(){
		this.boolBurn = true;
		this.flame = (GameObject )Object.Instantiate( CommonPrefabs.Instance().bodyBurn, this.transform.position, this.transform.rotation );
		// The overlay is parented to the part and given its mesh, so it follows and covers the
		// same shape.
		this.flame.transform.parent = this.transform;
		this.flame.GetComponent< MeshFilter >().mesh = this.GetComponent< MeshFilter >().mesh;
	}
}
