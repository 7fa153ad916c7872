/*
 * Detects a robot's shoulder entering the trigger and passes its RobotMember to CanPick, which
 * subclasses override to apply their effect and call Pick.
 */
using UnityEngine;

public class Pickup : MonoBehaviour {
    public GeneratorBlock block;
    public float point = 50;

    private void OnTriggerEnter(Collider other)
    {
        ShoulderObj o = other.GetComponent<ShoulderObj>();
        if (o)
        {
            RobotMember member = o.FindBody().GetComponent<RobotMember>();

            // Online, only the peer that owns the robot applies the pickup, so the effect is
            // applied just once.
            if (CrossScene.Instance().boolOnline 
                && !member.net.isMine)
            {
                return;
            }
            CanPick(member);
        }
    }

    protected virtual void CanPick(RobotMember member)
    {
    }

    public void Pick()
    {
        // The parent object is destroyed except in the ManEditor state, where the pickup stays.
        if (CrossScene.Instance().state != CrossScene.State.ManEditor)
        {
            Object.Destroy(transform.parent.gameObject);
        }
    }
}
