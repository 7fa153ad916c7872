/*
 * Replaces the block window with a single text field for the threshold rate. OnEnable refills the
 * text from the block each time the window is shown.
 */
using UnityEngine;

public class ThresholdElectricUI : BlockUI {
	
	//ThresholdElectricUI	
	private ThresholdElectric thresholdElectric;
	private string rate;
	
	public Rect[] rects2 = new Rect[2];

	protected override void Awake(){
		base.Awake();
		
		this.thresholdElectric = block as ThresholdElectric;
		
		windowRect = new Rect(469, 679, 186, 82);
		rects2[0] = new Rect(3, 32, 100, 34);
		rects2[1] = new Rect(105, 32, 63, 34);
	}
	
	void OnEnable(){
		this.rate = thresholdElectric.rate.ToString();
	}
	
	protected override void WindowFunction(int windowID) {
		GUI.Label(rects2[0], "阙值");
		// The previous frame's text is checked before the field is drawn. Valid text is copied to
		// the block, while invalid text turns the field red and leaves the rate unchanged.
		if(!NumberCheck.IsFloat(rate)){
			GUI.contentColor = Color.red;
		}else{
			thresholdElectric.rate = System.Convert.ToSingle(rate);
		}
		rate = GUI.TextField(rects2[1], rate);
		
		GUI.DragWindow();
	}
}
