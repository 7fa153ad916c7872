/*
 * Provides an editing window for a LightBlock. Three 0–1 sliders edit the defaultI of the R, G and
 * B nodes, and a fourth slider sets the light's range. OtherUI is still called, so subclasses can
 * add controls below.
 */
using UnityEngine;

public class LightBlockUI : BlockUI {
	protected LightBlock lightBlock;
	
	/// <summary>
	/// Labels sit at indices 0, 1, 2 and 6. The matching sliders sit at indices 3, 4, 5 and 7.
	/// </summary>
	public Rect[] rects2 = new Rect[8];
	/// <summary>
	/// Lower and upper bounds of the range slider. The local variable named range in WindowFunction
	/// shadows this field, so the bounds are read through this.range.
	/// </summary>
	public Vector2 range = new Vector2(5,20);
	
	protected override void Awake()
	{
		base.Awake();
		lightBlock = block as LightBlock;
		windowRect = new Rect(380,528,257,212);

		rects2[0] = new Rect(9,26,94,34);
		rects2[1] = new Rect(9,56,94,34);
		rects2[2] = new Rect(9,86,94,34);
		rects2[6] = new Rect(9,116,94,34);

		rects2[3] = new Rect(44,35,199,34);	
		rects2[4] = new Rect(44,65,199,34);
		rects2[5] = new Rect(44,95,199,34);
		rects2[7] = new Rect(44,125,199,34);	
	}
	protected override void WindowFunction(int windowID)
	{
		GUI.Label(rects2[0],Lang.S(Lang.V.R));
		GUI.Label(rects2[1],Lang.S(Lang.V.G));
		GUI.Label(rects2[2],Lang.S(Lang.V.B));
		GUI.Label(rects2[6],Lang.S(Lang.V.D));
		// The colour is built from the three node values with alpha fixed at 1. Only the r, g and
		// b channels are edited or written back.
		Color color = new Color(lightBlock.nodeR.defaultI,lightBlock.nodeG.defaultI,lightBlock.nodeB.defaultI,1);
		color.r = GUI.HorizontalSlider(rects2[3],color.r,0,1);
		color.g = GUI.HorizontalSlider(rects2[4],color.g,0,1);
		color.b = GUI.HorizontalSlider(rects2[5],color.b,0,1);
		if (lightBlock.nodeR.defaultI != color.r)
		{
			lightBlock.nodeR.defaultI = color.r;
		}
		if (lightBlock.nodeG.defaultI != color.g)
		{
			lightBlock.nodeG.defaultI = color.g;
		}
		if (lightBlock.nodeB.defaultI != color.b)
		{
			lightBlock.nodeB.defaultI = color.b;
		}
		float range = GUI.HorizontalSlider(rects2[7],lightBlock.lightObj.range,this.range.x,this.range.y);
		if (range != lightBlock.lightObj.range)
		{
			// After a new range is written, the Light component is switched off and back on.
			lightBlock.lightObj.range = range;
			lightBlock.lightObj.enabled = false;
			lightBlock.lightObj.enabled = true;
		}
		OtherUI();
		GUI.DragWindow();
	}

}
