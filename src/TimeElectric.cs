using UnityEngine;
using BECodeLib;
/// <summary>
/// A clock: every resetTime seconds its output turns between 1 and 0.
/// </summary>
public class TimeElectric : Block
{
	public NodeOut pOut;
	public float resetTime = 1;
	float timer;

	void Update()
	{
		timer += Time.deltaTime;
		if (timer < resetTime)
		{
			return;
		}
		timer = 0;
		pOut.I = pOut.I > 0 ? 0 : 1;
	}

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		be.AddNode<float>("time",resetTime);
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		if (be.GetSon("time") != null)
		{
			be.Read<float>(out resetTime);
			be.ToParent();
		}
	}
}
