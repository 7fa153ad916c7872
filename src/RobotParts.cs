/*
 * Makes a part by name: it instantiates the first prefab in prefabs whose name matches and gives
 * the copy that exact name. When no prefab matches, it returns null.
 */
using UnityEngine;
using System.Collections.Generic;

public class RobotParts : MonoBehaviour {
	public GameObject bodyPrefab;
	public List<GameObject> prefabs;
	
	public GameObject CreatePrefab(string partName) {
		foreach(GameObject g in prefabs) {
			if(g.name == partName) {
				GameObject obj = (GameObject)Instantiate(g);
				obj.name = partName;
				return obj;
			}
		}
		return null;
	}
}
