using UnityEngine;

//the plane the mouse drags the chosen part in; its rotation is the animation's mouseDragPlaneRot
public class MouseDragPlane : MonoBehaviour {
	static MouseDragPlane instance;
	Transform target;
	
	public static MouseDragPlane Instance() {
		return instance;
	}
	
	void Awake() {
		instance = this;
		Show(null);
	}
	
	public void Show(Transform t) {
		target = t;
		gameObject.active = t != null;
		if(t)
			transform.position = t.position;
	}
	
	void LateUpdate() {
		transform.position = target.position;
	}
}
