/*
 * Adds a slider to the block panel that sets the switch input's default value between -1 and 1.
 */
using UnityEngine;

public class SwitchBlockUI : BlockUI {
	
	//SwitchBlockUI	
	private SwitchBlock switchBlock;
	
	public Rect[] rects2 = new Rect[8];

	protected override void Awake(){
		base.Awake();
		
		this.switchBlock = block as SwitchBlock;
		
		windowRect = new Rect(432, 648, 301, 78);
		rects2[0] = new Rect(9, 58, 94, 34);
		rects2[1] = new Rect(85, 69, 195, 34);
	}
	
	protected override void OtherUI(){
		GUI.Label(rects2[0], "Input Default:");
        float newDefault = GUI.HorizontalSlider(rects2[1], switchBlock.pIn.defaultI, -1, 1);
        // The block field is written only when the slider value differs from it.
        if( newDefault != switchBlock.pIn.defaultI)
        {
            switchBlock.pIn.defaultI = newDefault;
        }
	}
}
