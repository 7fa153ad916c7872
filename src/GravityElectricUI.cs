/*
 * Provides a window with one slider, from -2 to 2, that edits the GravityElectric input node's
 * defaultI. The slider starts from the current value and writes only when it changes.
 */
using UnityEngine;

public class GravityElectricUI : BlockUI {
	GravityElectric gravityElectric;
	public Rect[] rects2 = new Rect[2];
	protected override void Awake()
	{
		base.Awake();
		gravityElectric = block as GravityElectric;
		windowRect = new Rect(432,648,257,78);
		rects2[0] = new Rect(9,26,94,34);
		rects2[1] = new Rect(52,36,195,34);	
	}
	protected override void WindowFunction(int windowID)
	{
		GUI.Label(rects2[0],"重力");
		float v = GUI.HorizontalSlider(rects2[1],gravityElectric.nodeIn.defaultI,-2,2);
		if (v != gravityElectric.nodeIn.defaultI)
		{
			gravityElectric.nodeIn.defaultI = v;
		}
		GUI.DragWindow();
	}

}
