using UnityEngine;
using System.Collections.Generic;

//Pieces of broken stone blocks: AddPrefab makes a hidden copy ahead, NewPrefab shows a hidden copy (or a new one) at pos
public class PiecePool
{
	static PiecePool instance;
	Dictionary<GameObject, List<GameObject>> pool = new Dictionary<GameObject, List<GameObject>>();

	public static PiecePool Instance()
	{
		if(instance == null)
			instance = new PiecePool();
		return instance;
	}

	//the scene's pieces go with the scene
	public static void Clear()
	{
		instance = null;
	}

	List<GameObject> GetList(GameObject prefab)
	{
		if(!pool.ContainsKey(prefab))
			pool.Add(prefab, new List<GameObject>());
		return pool[prefab];
	}

	public void AddPrefab(GameObject prefab)
	{
		if(!prefab)
			return;
		GameObject obj = (GameObject)Object.Instantiate(prefab);
		obj.active = false;
		GetList(prefab).Add(obj);
	}

	public GameObject NewPrefab(GameObject prefab, Vector3 pos, Quaternion rot)
	{
		if(!prefab)
			return null;
		List<GameObject> list = GetList(prefab);
		GameObject obj = null;
		foreach(GameObject o in list)
		{
			if(o && !o.active)
			{
				obj = o;
				break;
			}
		}
		if(!obj)
		{
			obj = (GameObject)Object.Instantiate(prefab);
			list.Add(obj);
		}
		obj.transform.position = pos;
		obj.transform.rotation = rot;
		obj.active = true;
		return obj;
	}
}
