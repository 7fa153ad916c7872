/*
 * Provides a window with one slider, from -1 to 1, that edits the PowerElectric node's I. It
 * writes only when the value moves.
 */
using UnityEngine;

public class PowerElectricUI : BlockUI {
	PowerElectric powerBlock;
	public Rect[] rects2 = new Rect[2];
	protected override void Awake()
	{
		base.Awake();
		powerBlock = block as PowerElectric;
		windowRect = new Rect(432,648,257,78);
		rects2[0] = new Rect(9,26,94,34);
		rects2[1] = new Rect(52,36,195,34);	
	}
	protected override void WindowFunction(int windowID)
	{
		GUI.Label(rects2[0],"I");
		float v = GUI.HorizontalSlider(rects2[1],powerBlock.node.I,-1,1);
		if (v != powerBlock.node.I)
		{
			powerBlock.node.I = v;
		}
		GUI.DragWindow();
	}

}
