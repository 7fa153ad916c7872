/*
 * On every physics step, pushes each rigidbody inside the trigger away from this object's position
 * with Unity's explosion force, limited to radius.
 */
using UnityEngine;

/// <summary>
/// 对进入触发区域的刚体施加爆炸力
/// </summary>
public class ForceWave : MonoBehaviour {

    public float force = 10;
	public float radius = 10;
	private Transform trans;

	private void Start () {
		trans = this.transform;
	}

	private void OnTriggerStay( Collider other )
	{
		if ( other.attachedRigidbody )
        {
			other.attachedRigidbody.AddExplosionForce( force, trans.position, radius );            
		}
	}
}
