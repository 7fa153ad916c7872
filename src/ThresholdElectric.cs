/*
 * Writes 1 or 0 to the output by comparing the last input with rate. The output is recomputed both
 * when the input changes and when rate is set, and rate is saved under "rate".
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// Outputs 1 while its input passes rate, else 0.
/// </summary>
public class ThresholdElectric : Block
{
	public NodeIn pIn;
	public NodeOut pOut;
	float m_rate = 0.5f;
	float input;

	public float rate
	{
		get{ return m_rate;}
		set
		{
			m_rate = value;
			// The test is strictly greater: with rate 0.5, an input of 0.5 gives 0 and 0.6 gives
			// 1.
			pOut.I = input > m_rate ? 1 : 0;
		}
	}

	public override void Start()
	{
		base.Start();
		pIn.cbSetI = OnSetInput;
	}

	private void OnSetInput(float v)
	{
		input = v;
		// Setting rate to itself reuses its setter to recompute the output for the new input.
		rate = m_rate;
	}

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		be.AddNode<float>("rate",m_rate);
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		if (be.GetSon("rate") != null)
		{
			float f;
			be.Read<float>(out f);
			be.ToParent();
			rate = f;
		}
	}
}
