/*
 * Forwards the input node's value to the output node while isOn is true. When it is false, input
 * changes are dropped and the output keeps its last value.
 */
using UnityEngine;
/// <summary>
/// 开关Block 类.
/// </summary>
public class SwitchBlock : Block 
{
	public NodeIn pIn;
	public NodeOut pOut;
	public bool isOn; 
	public SwitchButton button;

	public override void Start ()
	{
		base.Start();
		if (pIn)
		{
			pIn.cbSetI = OnSetInput;
		}
	}

	private void OnSetInput(float v)
	{
		if (isOn)
		{
			pOut.I = v;
		}
	}
}
