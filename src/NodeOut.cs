using UnityEngine;
/// <summary>
/// An output: carries I to the input wired to it.
/// </summary>
public class NodeOut : ElectricNode
{
	public NodeIn pIn;
	[SerializeField]
	float m_I;
	LineRenderer line;

	public float I
	{
		get{ return m_I;}
		set
		{
			m_I = value;
			if (pIn)
			{
				pIn.Refresh();
			}
		}
	}

	public void SetNodeIn(NodeIn nodeIn)
	{
		if (pIn)
		{
			pIn.pOut = null;
			pIn.Refresh();
		}
		if (nodeIn && nodeIn.pOut)
		{
			nodeIn.pOut.pIn = null;
		}
		pIn = nodeIn;
		if (pIn)
		{
			pIn.pOut = this;
			pIn.Refresh();
		}
	}

	public override void DisConnect()
	{
		SetNodeIn(null);
	}

	//the wire, where the node has a LineRenderer
	void Update()
	{
		if (!line && !(line = GetComponent<LineRenderer>()))
		{
			return;
		}
		line.enabled = pIn;
		if (pIn)
		{
			line.SetPosition(0,transform.position);
			line.SetPosition(1,pIn.transform.position);
		}
	}
}
