/*
 * Orbits a focus point. Each late update it applies scroll-wheel zoom within
 * minDistance..maxDistance, then places itself distance units along lookDir from focus plus
 * offset, looking at that point. lookDir is built from rotation only in Start, and Move pans
 * offset within ±40 on X and ±20 on Z.
 */
using UnityEngine;
/// <summary>
/// 摄像机类.
/// </summary>
public class LevelEditCamera : MonoBehaviour 
{
	public float 		minDistance;
	public float 		maxDistance;
	public float 		distance;
	public Transform 	focus;
	public Vector2 		rotation;
	public Vector3 		offset;
	public float wheelSpeed = 5;
	private Vector3 		lookDir;
	public float moveSpeed = 5;
	private Vector2 limit = new Vector2(40,20);


	//初始化
	private void Start()
	{
		Quaternion rot = Quaternion.AngleAxis(rotation.x, Vector3.up);
		rot *= Quaternion.AngleAxis(rotation.y, Vector3.right);

		Vector3 originalLookDir = new Vector3(0, 0, 1);
		lookDir = rot * originalLookDir;
	}
	private void LateUpdate()
	{

		distance += -Input.GetAxis("Mouse ScrollWheel")*wheelSpeed;
		distance = Mathf.Min(distance,maxDistance);
		distance = Mathf.Max(distance,minDistance);
		
		
		if (focus)
		{
			
			//运算
			Vector3 fPos = offset+focus.position;
			transform.position  = lookDir*distance + fPos;
			transform.LookAt(fPos);
		}
	
	}
	/// <summary>
	/// 移动摄像机.
	/// </summary>
	/// <param name="x">x轴 数值.</param>
	/// <param name="y">y轴 数值.</param>
	public void Move(float x,float y)
	{
		// Example: offset.x of 38 moved by 1 at speed 5 becomes 43, which is clamped to 40.
		offset.x += x*moveSpeed;
		offset.x = Mathf.Max(-limit.x,offset.x);
		offset.x = Mathf.Min(limit.x,offset.x);

		offset.z += y*moveSpeed;
		offset.z = Mathf.Max(-limit.y,offset.z);
		offset.z = Mathf.Min(limit.y,offset.z);
	}
}
