/*
 * Awake registers the one instance. Show places it at a target, LateUpdate keeps it there, and
 * mouse drags turn it. Each drag step writes the new rotation either to the focused animation's
 * drag plane or to the target's Rotator and the focused frame.
 */
using UnityEngine;

//the ball shown on a joint: dragging it turns the joint, or the mouse drag plane while that is set
public class RotateBall : MonoBehaviour {
	public float speed = 0.5f;
	static RotateBall instance;
	Transform target;
	Vector3 lastMouse;
	
	public static RotateBall Instance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
		Show(null);
	}
	
	public void Show(GameObject obj) {
		target = obj ? obj.transform : null;
		gameObject.active = target != null;
		if(!target)
			return;
		transform.position = target.position;
		// Starting from the drag plane's rotation in drag mode, or else from the joint's current
		// angle, makes the first drag step continue from what is already set.
		if(GameObject.Find("/Main Camera").GetComponent<MainUI>().state == MainUI.State.MouseDrag)
			transform.rotation = MouseDragPlane.Instance().transform.rotation;
		else
			transform.rotation = Quaternion.Euler(target.GetComponent<Rotator>().angle);
	}
	
	/// <summary>
	/// Show deactivates the ball whenever target is null, so this runs only after a target was
	/// given.
	/// </summary>
	void LateUpdate() {
		transform.position = target.position;
	}
	
	void OnMouseDown() {
		lastMouse = Input.mousePosition;
	}
	
	void OnMouseDrag() {
		// This is the mouse movement since the last event, in pixels. At speed 0.5, a 10-pixel
		// move to the right gives -5 degrees about the camera's up axis.
		Vector3 delta = Input.mousePosition - lastMouse;
		lastMouse = Input.mousePosition;
		Transform cam = Camera.main.transform;
		transform.rotation = Quaternion.AngleAxis(-delta.x * speed, cam.up) * Quaternion.AngleAxis(delta.y * speed, cam.right) * transform.rotation;
		
		TimeAnimUI ui = GameObject.Find("/Body").GetComponent<TimeAnimUI>();
		if(GameObject.Find("/Main Camera").GetComponent<MainUI>().state == MainUI.State.MouseDrag) {
			ui.focusAnim.mouseDragPlaneRot = transform.eulerAngles;
			MouseDragPlane.Instance().transform.rotation = transform.rotation;
			return;
		}
		Rotator joint = target.GetComponent<Rotator>();
		joint.angle = transform.eulerAngles;
		//the focused frame keeps the pose
		int i = ui.focusFrame ? ui.focusAnim.allJoints.IndexOf(joint) : -1;
		// IndexOf gives -1 when the joint is not in the focused animation's list, and then no
		// frame is changed.
		if(i >= 0)
			ui.focusFrame.allJoints[i].angle = joint.angle;
	}
}
