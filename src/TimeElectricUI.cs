/*
 * Replaces the block window with a single text field for the timer's reset time. OnEnable refills
 * the text from the block each time the window is shown.
 */
using UnityEngine;

public class TimeElectricUI : BlockUI {
	
	//TimeElectricUI	
	private TimeElectric timeElectric;
	private string resetTime;
	
	public Rect[] rects2 = new Rect[2];

	protected override void Awake(){
		base.Awake();
		
		this.timeElectric = block as TimeElectric;
		
		windowRect = new Rect(469, 679, 186, 82);
		rects2[0] = new Rect(3, 32, 100, 34);
		rects2[1] = new Rect(105, 32, 63, 34);
	}
	
	void OnEnable(){
		this.resetTime = timeElectric.resetTime.ToString();
	}
	
	protected override void WindowFunction(int windowID) {
		GUI.Label(rects2[0], "重置时间");
		// Text that fails to parse turns the field red and keeps the old reset time. Valid text is
		// written to the block, one frame after it was typed.
		if(!NumberCheck.IsFloat(resetTime)){
			GUI.contentColor = Color.red;
		}else{
			timeElectric.resetTime = System.Convert.ToSingle(resetTime);
		}
		resetTime = GUI.TextField(rects2[1], resetTime);
		
		GUI.DragWindow();
	}
}
