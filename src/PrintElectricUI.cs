/*
 * Provides a window with a single large text field that edits the PrintElectric block's word
 * directly, every frame.
 */
using UnityEngine;

public class PrintElectricUI : BlockUI {
	PrintElectric printElectric;
	public Rect[] rects2 = new Rect[1];
	protected override void Awake()
	{
		base.Awake();
		printElectric = block as PrintElectric;
		windowRect = new Rect(353,567,502,194);
		rects2[0] = new Rect(11,33,482,153);
	}
	protected override void WindowFunction(int windowID)
	{
		printElectric.word = GUI.TextField(rects2[0],printElectric.word);
		GUI.DragWindow();
	}

}
