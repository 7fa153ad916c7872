/*
 * Draws word as a GUI label in rect while its input last reported a value above zero. The input's
 * callback sets that flag, and word is saved and loaded under "word".
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// Shows its word on the screen while its input is powered.
/// </summary>
public class PrintElectric : Block
{
	public NodeIn pIn;
	public string word = string.Empty;
	public Rect rect = new Rect(262,120,500,60);
	bool boolPower;

	public override void Start()
	{
		base.Start();
		// NodeIn.Refresh runs each frame and reports the first value and each later change to
		// cbSetI, so from here on boolPower follows the input. Until then boolPower stays false.
		pIn.cbSetI = OnSetInput;
	}

	private void OnSetInput(float v)
	{
		// Any positive value counts as powered, so 0 or a negative value hides the label.
		boolPower = v > 0;
	}

	void OnGUI()
	{
		if (!boolPower)
		{
			return;
		}
		GUIHelper.SetMatrix();
		GUI.Label(rect,word);
	}

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		be.AddNode<string>("word",word);
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		if (be.GetSon("word") != null)
		{
			be.Read<string>(out word);
			be.ToParent();
		}
	}
}
