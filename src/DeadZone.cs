/*
 * Any collider with a ShoulderObj that enters this trigger makes the robot owning that shoulder
 * die through OnDie(true).
 */
using UnityEngine;

/// <summary>
/// 当robotmember掉落在区域内，将会自杀
/// </summary>
public class DeadZone : MonoBehaviour
{
    private void OnTriggerEnter( Collider other )
    {
        ShoulderObj shoulderObj = other.GetComponent< ShoulderObj >();

        if (shoulderObj)
        {
            shoulderObj.FindBody().GetComponent< RobotMember >().OnDie( true );
        }
    }
}
