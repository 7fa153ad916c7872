/*
 * Extends the team member with robot stats. Start scales health and damage by level and registers
 * with RobotList. Energy is kept in 0..100 and regenerates each physics step, while heat is capped
 * at 120 and cools by coolRate. Die unregisters the robot, disables its control, has its creator
 * respawn it, schedules its destruction and counts a death on the scoreboard.
 */
using UnityEngine;

public class RobotMember :TeamMember {
    private float m_energy;
    public float healthIncRate = 1.2f;
    public float damageIncRate = 1.2f;
    public float energeGenerateSpeed = 0.01f;
    public RobotMove bodyMove;
    public BirthPoint creator;
    public int level;
    public float coolRate = 1;
    private float m_heat;

    public float heat
    {
        get { return m_heat; }
        set
        {
            // Heat writes are ignored while the body is missing or disabled, or while boolSuper is
            // set.
            if (!bodyMove || !bodyMove.enabled || boolSuper)
            {
                return;
            }

            m_heat = Mathf.Min(120, value);
        }
    }

    public override void Start()
    {
        base.Start();
        bodyMove = GetComponent<RobotMove>();
        // Growth compounds per level: at level 2 with rate 1.2, health is 1.44 times the base.
        maxHealth = maxHealth * Mathf.Pow(healthIncRate, level);
        m_health = maxHealth;
        m_damageRate = m_damageRate * Mathf.Pow(damageIncRate, level);

        RobotList.Instance().Add(team, this);
    }

    public bool DamageEnergy(float d)
    {
        if (!bodyMove || !bodyMove.enabled)
        {
            // With no enabled body, spending always succeeds and stored energy is untouched.
            // Otherwise the result says whether any energy remains: 5 left minus a cost of 5 is 0,
            // so it returns false.
            return true;
        }
        energy = m_energy - d;
        return energy > 0;
    }

    public float energy
    {
        // A missing or disabled body reads as full energy (100).
        get { if (!bodyMove || !bodyMove.enabled) return 100; return m_energy; }
        set
        {
            // While boolCanDamage is false, every write is ignored, including regeneration.
            if (!boolCanDamage)
            {
                return;
            }
            m_energy = Mathf.Max(0, Mathf.Min(value, 100));
        }
    }

    protected virtual void FixedUpdate()
    {
        energy += energeGenerateSpeed;
        m_heat = Mathf.Max(0, m_heat - coolRate);
    }

    public override void Die(bool boolexplode)
    {
        RobotList.Instance().Del(team, this);

        BroadcastMessage("OnRobotDie", SendMessageOptions.DontRequireReceiver);

        if (GetComponent<RobotAI>())
        {
            GetComponent<RobotAI>().enabled = false;
        }

        GetComponent<RobotMove>().Dizzy(30);
        GetComponent<RobotMove>().enabled = false;
        GetComponent<AnimSet>().enabled = false;

        // The creator respawns the robot at once, while this body stays for 100 seconds before
        // destruction.
        creator.OnBirthRobotDie(this);

        Destroy(gameObject, 100);

        if (boolexplode)
        {
            Transform shoulder = transform.Find("Shoulder");
            Object.Instantiate(explosion, shoulder.position, shoulder.rotation);
        }

        
        // Without a ScoreUI on /Main Camera, no death is counted.
        ScoreUI scoreUI = GameObject.Find("/Main Camera").GetComponent<ScoreUI>();
        if (!scoreUI)
        {
            return;
        }

        ScoreUI.PlayerInfor infor = scoreUI.GetPlayer(playerIndex);
        ++infor.death;
    }

    public override void AddKillScore(TeamMember other)
    {
        base.AddKillScore(other);
    }

    [RPC]
    private void RPCAbsorbeEnergy(float rate)
    {
        // Energy is drained by rate over the network, still clamped to 0..100 by the setter.
        energy -= rate;
    }
}
