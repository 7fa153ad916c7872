/*
 * Keeps one box fitted to the target's mesh bounds: centred on them, turned with the target, and
 * scaled to their size times the target's world scale.
 */
using UnityEngine;

//the box drawn around the selected part
public class SelectCube : MonoBehaviour {
	static SelectCube instance;
	Transform target;
	
	public static SelectCube Instance() {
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
			LateUpdate();
	}
	
	/// <summary>
	/// Show calls this at once for a new target, so the box fits before the next frame. The target
	/// needs a MeshFilter.
	/// </summary>
	void LateUpdate() {
		Bounds b = target.GetComponent<MeshFilter>().mesh.bounds;
		transform.position = target.TransformPoint(b.center);
		transform.rotation = target.rotation;
		transform.localScale = Vector3.Scale(b.size, target.lossyScale);
	}
}
