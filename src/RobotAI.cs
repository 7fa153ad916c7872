/*
 * Drives a robot body through its RobotMove. Once a second it targets the nearest enemy shoulder
 * on the horizontal plane, picks a new small random drift, and decides whether jumping is allowed.
 * Each physics step it drifts and turns toward the target. Within sensorRadius it fires a random
 * weapon every two seconds and jumps when allowed. It also keeps between minDistance and
 * maxDistance and now and then plays a timed animation.
 */
using System.Collections.Generic;
using UnityEngine;

public class RobotAI : MonoBehaviour {
    public float sensorRadius = 1140;
    private RobotMove bodyMove;
    private TeamMember teamMember;
    public Transform focusEnemy;
    private AnimSet animSet;
    private float changeMindTimer;
    public float minDistance = 1.5f;
    public float maxDistance = 3;
    public float walkSpeed = 0.5f;
    private List<Weapon> weapons;
    private Transform shoulder;
    private BECodeLib.BECode be;
    private Vector2 randomMove;

    void Start()
    {
        bodyMove = GetComponent<RobotMove>();
        shoulder = bodyMove.shoulder;
        teamMember = GetComponent<TeamMember>();
        animSet = GetComponent<AnimSet>();

        weapons = new List<Weapon>();
        // Recursively collects every Weapon on the body and all of its descendants.
        AddWeapon(teamMember.transform);
    }

    void AddWeapon(Transform ts)
    {
        Weapon w = ts.GetComponent<Weapon>();
        if (w)
        {
            weapons.Add(w);
        }
        for (int i = 0; i < ts.childCount; ++i)
        {
            Transform t = ts.GetChild(i);
            AddWeapon(t);
        }
    }

    private void ChangeMind()
    {
        focusEnemy = null;
        List<RobotMember> members;
        if (teamMember.team == Team.Blue)
        {
            members = RobotList.Instance().GetMembers(Team.Red);
        }
        else
        {
            members = RobotList.Instance().GetMembers(Team.Blue);
        }
        // Distance ignores height because y is zeroed, and enemies without a shoulder are skipped.
        // With no enemies, focusEnemy stays null and the bot only drifts.
        float dis = float.MaxValue;
        foreach (RobotMember member in members)
        {
            if (!member.bodyMove.shoulder)
            {
                continue;
            }
            Vector3 v = shoulder.position - member.bodyMove.shoulder.position;
            v.y = 0;
            float nowDis = v.magnitude;
            if (nowDis < dis)
            {
                dis = nowDis;
                focusEnemy = member.bodyMove.shoulder;
            }
        }

        // The drift vector has length up to 0.5 and is passed to Walk every step, before any
        // steering toward the target.
        randomMove = Random.insideUnitCircle * 0.5f;


        // Int Random.Range(0, 10) yields 0..9, so about one in ten mind changes allows jumping.
        boolJump = Random.Range(0, 10) < 1;
    }

    public float nowDistance;

    private float lastAnimTime;
    private bool boolJump;

    /// <summary>
    /// Jumps allowed by boolJump are spaced at least jumpElapse (4) seconds apart.
    /// </summary>
    private float jumpTimer = Time.time;
    private float jumpElapse = 4;

    private void FixedUpdate()
    {
        float t = Time.fixedDeltaTime;
        changeMindTimer += t;

        if (changeMindTimer > 1)
        {
            changeMindTimer = 0;

            ChangeMind();
        }

        bodyMove.Walk(randomMove.x, randomMove.y);

        if (!focusEnemy)
        {
            return;
        }
        
        Vector3 v = focusEnemy.position - shoulder.position;

        Debug.DrawRay(shoulder.position, v, Color.blue);
        // A target more than 2 units above the shoulder forces a jump, even when boolJump is off.
        bool boolUp = v.y > 2;
        v.y = 0;
        float dis = v.magnitude;
        nowDistance = dis;

        // Vector3.Angle is unsigned (0..180), so the z side sets the sign: v=(0,0,1) gives angle
        // 90, rotY -90; v=(0,0,-1) gives rotY +90.
        bodyMove.rotY = -Vector3.Angle(v, Vector3.right);
        if (v.z <= 0)
        {
            bodyMove.rotY = -bodyMove.rotY;
        }
        // Beyond sensorRadius the bot only turns and drifts.
        if (dis > sensorRadius)
        {
            return;
        }
        
        if (weapons.Count > 0)
        {
            // The shot timer advances only while the target is in range; after more than 2
            // seconds, one random weapon fires.
            lastShootTime += t;
            if (lastShootTime > 2)
            {
                lastShootTime = 0;
                weapons[Random.Range(0, weapons.Count)].Fire();
            }
        }

        if (boolUp || (boolJump && Time.time - jumpTimer > jumpElapse))
        {
            jumpTimer = Time.time;
            bodyMove.Jump();
        }
       
        // Beyond maxDistance the bot walks forward, and inside minDistance it walks back. An idle
        // animation starts only when the target isn't far, 3 seconds have passed since the last
        // one, none is playing, and at least one exists.
        if (dis > maxDistance)
        {
            bodyMove.Walk(0, walkSpeed);
        }
        else 
        {
            if (dis < minDistance)
            {
                bodyMove.Walk(0, -walkSpeed);
            }

            if (Time.time - lastAnimTime > 3 && animSet.playingNum <= 0 && animSet.timeAnims.Count > 0)
            {
                lastAnimTime = Time.time;
                int index = Random.Range(0, animSet.timeAnims.Count);
                animSet.timeAnims[index].Play();
            }
        }
    }

    private float lastShootTime;
}
