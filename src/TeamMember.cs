/*
 * Tracks a fighter's health, clamped to 0..maxHealth, and makes it die once. DamageHP lowers
 * health and calls OnDie at zero. OnDie sets boolDie and calls the virtual Die, which by default
 * spawns explosion and destroys the object. AddGameObj gives parts consecutive partIndex values,
 * and the RPC handlers find parts by that index, so every peer has to register the parts in the
 * same order.
 */
using UnityEngine;
using System.Collections.Generic;

//A fighter of a team: health, damage rate, death and kills, and the robot's parts by partIndex (their RPCs come here)
public class TeamMember : MonoBehaviour
{
	public Team team;
	public float maxHealth = 100;
	protected float m_health;
	protected float m_damageRate = 1;
	public bool boolSuper;
	public bool boolCanDamage = true;
	public bool boolCanCut = true;
	public bool boolDie;
	public GameObject explosion;
	public int playerIndex;
	public TeamMember focusEnemy;
	public NetworkView net;
	List<GameObj> gameObjs = new List<GameObj>();

	public float health
	{
		get { return m_health; }
		// Clamping means that 30 damage at 20 health leaves 0, not -10. Setting health never kills
		// by itself.
		set { m_health = Mathf.Clamp(value, 0, maxHealth); }
	}

	public float damageRate
	{
		get { return m_damageRate; }
		set { m_damageRate = value; }
	}

	public virtual void Start()
	{
		net = networkView;
		// Before Start runs, health is 0.
		m_health = maxHealth;
	}

	//true when this damage killed
	public bool DamageHP(float d)
	{
		// A dead member, or one with boolCanDamage false, ignores damage and reports no kill.
		if(boolDie || !boolCanDamage)
			return false;
		health = m_health - d;
		// At 100 health, 100 damage gives 0 and kills. 99.5 damage leaves 0.5 and returns false.
		if(m_health > 0)
			return false;
		OnDie(true);
		return true;
	}

	//dies once
	public void OnDie(bool boolexplode)
	{
		// Later calls, for example an RPC that arrives after a local kill, do nothing, so Die and
		// its explosion happen only once.
		if(boolDie)
			return;
		boolDie = true;
		m_health = 0;
		Die(boolexplode);
	}

	public void Suicide()
	{
		OnDie(true);
	}

	public virtual void Die(bool boolexplode)
	{
		if(boolexplode)
			Instantiate(explosion, transform.position, transform.rotation);
		// Destroying the whole object also removes the parts under it.
		Destroy(gameObject);
	}

	public virtual void AddKillScore(TeamMember other)
	{
		// RPCMode.All asks every peer, this one included, to record that playerIndex killed
		// other's playerIndex. Without a ScoreUI on the main camera, nothing is sent.
		ScoreUI scoreUI = GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
		if(scoreUI)
			scoreUI.networkView.RPC("RPCKill", RPCMode.All, playerIndex, other.playerIndex);
	}

	public void AddGameObj(GameObj obj)
	{
		// The index is the count before adding: the first part gets 0, the third gets 2.
		obj.partIndex = gameObjs.Count;
		gameObjs.Add(obj);
	}

	public GameObj GetGameObj(int index)
	{
		return gameObjs[index];
	}

	public void ClearGameObjs()
	{
		// After clearing, the next AddGameObj starts again at 0.
		gameObjs.Clear();
	}

	/// <summary>
	/// Health is set, not reduced, and is clamped. This handler never kills.
	/// </summary>
	[RPC] protected void RPCChangeHP(float hp) { health = hp; }
	/// <summary>
	/// Takes the sender's resulting health rather than a damage amount, applies push as an impulse
	/// at pos on the part's rigidbody, and dies at zero or below.
	/// </summary>
	[RPC] protected void RPCDamageHP(int index, float hp, Vector3 push, Vector3 pos)
	{
		health = hp;
		GetGameObj(index).collider.attachedRigidbody.AddForceAtPosition(push, pos, ForceMode.Impulse);
		if(m_health <= 0)
			OnDie(true);
	}
	[RPC] protected void RPCCutDown(int index, Vector3 pos, Vector3 dir) { GetGameObj(index).BreakFromParent(pos, dir); }
	/// <summary>
	/// The handlers from here on cast the part to the type the RPC is meant for, so the sender has
	/// to name a part of that type or the cast throws.
	/// </summary>
	[RPC] protected void RPCDizzy(int index, float time) { ((BodyObj)GetGameObj(index)).Dizzy(time); }
	[RPC] protected void RPCBurn(int index) { ((BodyObj)GetGameObj(index)).Burn(); }
	[RPC] protected void RPCDisBurn(int index) { ((BodyObj)GetGameObj(index)).DisBurn(); }
	[RPC] protected void RPCFreeze(int index) { GetGameObj(index).Freeze(); }
	[RPC] protected void RPCDisFreeze(int index) { GetGameObj(index).DisFreeze(); }
	[RPC] protected void RPCMeleeDamage(int index, Vector3 pos) { ((MeleeObj)GetGameObj(index)).MeleeDamage(pos); }
	[RPC] protected void RPCMeleeHitMetal(int index) { ((MeleeObj)GetGameObj(index)).MetalHitMetal(); }
	[RPC] protected void RPCOpenThrust(int index) { ((Thrust)GetGameObj(index)).Open(); }
	[RPC] protected void RPCCloseThrust(int index) { ((Thrust)GetGameObj(index)).Close(); }
	[RPC] protected void RPCFire(int index, Vector3 pos, Quaternion rot) { ((Weapon)GetGameObj(index)).Fire(pos, rot); }
	[RPC] protected void RPCScabbardChange(int index, bool boolOut) { ((Scabbard)GetGameObj(index)).Change(boolOut); }
	[RPC] protected void RPCScabbardSetActive(int index, bool b) { ((Scabbard)GetGameObj(index)).SetActive(b); }
}
