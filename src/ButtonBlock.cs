using UnityEngine;
/// <summary>
/// A switch worked by its PressButtons: pressed gives 1, released 0.
/// </summary>
public class ButtonBlock : SwitchBlock
{
	public PressButton[] buttons;

	protected override void Awake()
	{
		base.Awake();
		foreach (PressButton button in buttons)
		{
			button.cbPress = OnPress;
			button.cbRelease = OnRelease;
		}
	}

	protected virtual void OnPress(int index)
	{
		pOut.I = 1;
	}

	protected virtual void OnRelease(int index)
	{
		pOut.I = 0;
	}
}
