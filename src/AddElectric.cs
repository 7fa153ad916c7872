/*
 * Outputs a weighted sum of four inputs: each input callback stores its value and recomputes, and
 * so do setting rates and loading them. Example: inputs 2,1,0,0 with rates 1,3,1,1 give 2+3 = 5.
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// Outputs the sum of its four inputs, each times its rate.
/// </summary>
public class AddElectric : Block
{
	public NodeIn[] nodes = new NodeIn[4];
	public NodeOut pOut;
	float[] m_rates = {1,1,1,1};
	float[] inputs = new float[4];

	public float[] rates
	{
		get{ return m_rates;}
		set
		{
			m_rates = value;
			Sum();
		}
	}

	public override void Start()
	{
		base.Start();
		for (int i = 0 ; i < nodes.Length ; i++)
		{
			// k copies i so each delegate writes its own slot, not the shared loop variable's
			// final value.
			int k = i;
			nodes[i].cbSetI = delegate(float v)
			{
				inputs[k] = v;
				Sum();
			};
		}
	}

	void Sum()
	{
		float sum = 0;
		for (int i = 0 ; i < inputs.Length ; i++)
		{
			sum += inputs[i] * m_rates[i];
		}
		pOut.I = sum;
	}

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		for (int i = 0 ; i < m_rates.Length ; i++)
		{
			be.AddNode<float>("rate" + i,m_rates[i]);
		}
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		for (int i = 0 ; i < m_rates.Length ; i++)
		{
			if (be.GetSon("rate" + i) != null)
			{
				be.Read<float>(out m_rates[i]);
				be.ToParent();
			}
		}
		Sum();
	}
}
