/*
 * Finds a robot's parts by prefab name. While an object is being placed, a right click deletes it
 * and a left click attaches it to the object it is bound to.
 */
using System.Collections.Generic;
using UnityEngine;

public class CreateManage : MonoBehaviour {
	public BasicObj creatingObj;
	public List<GameObject> prefabs;
	
	public RobotParts GetRobotParts(string type) {
		foreach(GameObject g in prefabs) {
			if(g.name == type) {
				return g.GetComponent<RobotParts>();
			}
		}
		// Returns null when no prefab name matches the type.
		return null;
	}
	
	void Update () {
		if(creatingObj) {
			if(Input.GetMouseButtonDown(1)) {
				creatingObj.OnDelete();
			}
			else if(Input.GetMouseButtonDown(0) && creatingObj.bindtoObj) {
				creatingObj.MouseDown(creatingObj.bindtoObj.gameObject);
			}
		}
	}
}
