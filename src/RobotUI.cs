/*
 * Draws the HUD for the robot in member: health, energy and heat bars with labels, the focused
 * enemy's health while it is alive, and an aim mark. Each bar is drawn by shrinking a copy of its
 * full-size rect in proportion to the value. It also holds a decaying shake offset, started by
 * Shake and damped in FixedUpdate, reachable through a static instance.
 */
using UnityEngine;

public class RobotUI : MonoBehaviour
{//myRobot,myEnemy
    public RobotMember member;
    Transform cam;

    public Texture2D backTex;
    public Texture2D healthTex;
    public Texture2D energyTex;
    public Texture2D heatTex;
    public Texture2D enemyBackTex;
    public Texture2D aimTex;

    public Rect[] rects = new Rect[9];
    public Rect rect = new Rect(5, 0, 789, 83);

    static RobotUI instance;
    bool boolShake;
    public float damping = 0.05f;
    public Vector3 shake = Vector3.zero;
    public float shakeRate = 0.1f;

    protected virtual void Start()
    {
        // The most recently started instance is the one that Instance returns.
        instance = this;
        rects[0] = new Rect(132, 28, 335, 14);
        rects[1] = new Rect(506, 30, 228, 14);
        rects[2] = new Rect(314, 93, 352, 27);
        rects[3] = new Rect(320, 98, 337, 17);
        rects[4] = new Rect(195, 56, 239, 8);
        rects[5] = new Rect(256, 16, 335, 31);
        rects[6] = new Rect(582, 18, 228, 31);
        rects[7] = new Rect(469, 88, 200, 31);
        rects[8] = new Rect(502, 358, 20, 20);

        cam = transform.Find("cam");
    }

    void OnGUI()
    {
        if( ! member )
        {
            return;
        }

        GUIHelper.SetMatrix();

        GUI.DrawTexture(rect, backTex);
        Rect tmp = rects[0];
        // For example, 50 of 200 health gives a width of 335 * 0.25 = 83.75.
        tmp.width = rects[0].width * member.health / member.maxHealth;
        GUI.DrawTexture(tmp, healthTex);
        GUI.Label(rects[5], Mathf.CeilToInt(member.health).ToString() + "/" + ((int)member.maxHealth).ToString());
        tmp = rects[1];
        // Energy is measured against a fixed 100.
        tmp.width = rects[1].width * member.energy / 100;
        GUI.DrawTexture(tmp, energyTex);
        GUI.Label(rects[6], ((int)member.energy).ToString() + "/100");
        tmp = rects[4];
        // Heat is capped at 100 so the bar never grows past its rect.
        tmp.width = rects[4].width * Mathf.Min(100, member.heat) / 100;
        GUI.DrawTexture(tmp, heatTex);

        // Unity's bool test skips a missing or destroyed enemy, and an enemy with no health left
        // is hidden too.
        if( member.focusEnemy && member.focusEnemy.health > 0 )
        {
            GUI.DrawTexture(rects[2], enemyBackTex);
            tmp = rects[3];
            tmp.width = rects[3].width * member.focusEnemy.health / member.focusEnemy.maxHealth;
            GUI.DrawTexture(tmp, healthTex);
            GUI.Label(rects[7], ((int)member.focusEnemy.health).ToString() + "/" + ((int)member.focusEnemy.maxHealth).ToString());
        }

        GUI.DrawTexture(rects[8], aimTex);
    }

    public static RobotUI Instance()
    {
        return instance;
    }

    void FixedUpdate()
    {
        if( boolShake )
        {
            // Multiplying by damping - 1, which is -0.95 by default, flips the direction each step
            // and shrinks it by 5%, so the offset oscillates as it fades.
            shake *= damping - 1;
            // After Shake((1,0,0)), shake starts at 0.1 (squared 0.01) and stops after 23 fixed
            // steps.
            if( shake.sqrMagnitude < 0.001f )
            {
                boolShake = false;
                shake = Vector3.zero;
            }
        }
    }

    public void Shake(Vector3 s)
    {
        shake = s * shakeRate;
        boolShake = true;
    }
}
