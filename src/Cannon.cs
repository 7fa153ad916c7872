/*
 * Weapon that hands each fired CannonBall this cannon's body, which the shell then returns from
 * FindBody.
 */
using UnityEngine;

public class Cannon : Weapon
{

    public override GameObject Fire(Vector3 pos, Quaternion rot)
    {
        GameObject ball = base.Fire(pos, rot);

        if (ball)
        {
            ball.GetComponent<CannonBall>().body = this.FindBody();
        }

        return ball;
    }
}
