/*
 * Each frame, after other updates, scroll input changes a clamped distance, the two rotation
 * angles turn that distance into an orbit point around the focus plus offset, and position and
 * facing ease toward it. Nothing moves until focus is set, and Start caches the transform that
 * LateUpdate uses.
 */
using UnityEngine;

public class EditorCamera : MonoBehaviour 
{
	public Vector3 offset = Vector3.zero;
	private float lerpRate = 0.08f;

	/// <summary>
	/// The min distance between camera and player.
	/// </summary>
	public float minDistance;

	/// <summary>
	/// The max distance between camera and player.
	/// </summary>
	public float maxDistance;

	/// <summary>
	/// distance between camera and player.
	/// </summary>
	public float distance;

	private Transform m_focus;

	/// <summary>
	/// focus target for this rotater.
	/// </summary>
	public Transform focus
	{
		set
		{
			m_focus = value;
			offset = Vector3.zero;
		}
	}


	/// <summary>
	/// rotate and scroll speed.
	/// </summary>
	public float speed;

	/// <summary>
	/// current rotation on x and y axis.
	/// </summary>
	public Vector2 rotation;

	private Transform trans;

	/// <summary>
	/// Start this instance.
	/// </summary>
	protected virtual void Start()
	{
		trans = transform;
	}


	/// <summary>
	/// Calculate and update.
	/// </summary>
	protected virtual void LateUpdate()
	{
		
		// A positive scroll value shrinks distance, zooming in.
		distance += -Input.GetAxis("Mouse ScrollWheel") * speed;

		distance = Mathf.Min(distance, maxDistance);
		// If minDistance exceeds maxDistance, this last clamp wins, so distance ends at
		// minDistance.
		distance = Mathf.Max(distance, minDistance);
		
		
		Quaternion qua = Quaternion.AngleAxis(rotation.x, Vector3.up);
		qua *= Quaternion.AngleAxis(rotation.y, Vector3.right);
		
		Vector3 dir = new Vector3(0, 0, distance);
		
		if(m_focus)
		{
			// Each frame closes 8% of the remaining gap, so a 10-unit gap becomes 9.2.
			trans.position = lerpRate * (qua * dir + m_focus.position + offset) + (1f - lerpRate) * trans.position;
			// The turn rate is doubled to 0.16, so facing catches up faster than position.
			trans.rotation = Quaternion.Slerp(trans.rotation, Quaternion.LookRotation(m_focus.position + offset - trans.position), lerpRate * 2);
		}
		
		
	}
}
