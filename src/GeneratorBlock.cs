using UnityEngine;
/// <summary>
/// Keeps a pickup on itself in a game and makes a new one a while after it is taken.
/// </summary>
public class GeneratorBlock : Block
{
	public GameObject pickupPrefab;
	public GameObject obj;
	public float interval = 10;
	float timer;

	public override void Plant()
	{
		base.Plant();
		if (CrossScene.Instance().state == CrossScene.State.Game)
		{
			NewPickup();
		}
	}

	void Update()
	{
		if (obj || CrossScene.Instance().state != CrossScene.State.Game)
		{
			return;
		}
		timer += Time.deltaTime;
		if (timer >= interval)
		{
			NewPickup();
		}
	}

	public override void Reset()
	{
		if (!obj)
		{
			NewPickup();
		}
	}

	//the holder obj, whose child "pickup" holds the Pickup
	void NewPickup()
	{
		timer = 0;
		obj = (GameObject)Instantiate(pickupPrefab,transform.position,transform.rotation);
		obj.transform.parent = transform;
		obj.transform.Find("pickup").GetComponent<Pickup>().block = this;
	}
}
