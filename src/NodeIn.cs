using UnityEngine;
/// <summary>
/// An input: hears the output wired to it, or its defaultI while none is.
/// </summary>
public class NodeIn : ElectricNode
{
	public delegate void CBSetI(float i);
	public CBSetI cbSetI;
	public float defaultI;
	public int index;
	internal NodeOut pOut;
	bool boolSent;
	float lastI;

	public float I
	{
		get{ return pOut ? pOut.I : defaultI;}
	}

	void Update()
	{
		Refresh();
	}

	//tells cbSetI the value when it changed
	public void Refresh()
	{
		float i = I;
		if (cbSetI == null || (boolSent && i == lastI))
		{
			return;
		}
		boolSent = true;
		lastI = i;
		cbSetI(i);
	}

	public override void DisConnect()
	{
		if (pOut)
		{
			pOut.SetNodeIn(null);
		}
	}
}
