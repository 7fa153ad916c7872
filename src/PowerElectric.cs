/*
 * Keeps a power source's output level: SaveOther writes node.I under "I", and LoadOther, when that
 * child exists, reads it back into node.I, which also refreshes a wired input.
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// A power source: outputs its level.
/// </summary>
public class PowerElectric : Block
{
	public NodeOut node;

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		be.AddNode<float>("I",node.I);
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		if (be.GetSon("I") != null)
		{
			float i;
			be.Read<float>(out i);
			be.ToParent();
			node.I = i;
		}
	}
}
