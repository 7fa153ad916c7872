/*
 * Extends the light block panel with two sliders that write directly into the search light. Yaw
 * ranges from -180 to 180, and pitch is bounded by pitchRange, which is 0 to 120 unless changed in
 * the inspector.
 */
using UnityEngine;

public class SearchLightUI : LightBlockUI {
	
	//SearchLightUI	
	private SearchLightBlock searchLightBlock;
	
	public Rect[] rects3 = new Rect[4];
		
	public Vector2 pitchRange = new Vector2(0, 120);
	
	protected override void Awake(){
		base.Awake();
		
		this.searchLightBlock = block as SearchLightBlock;
		
		windowRect = new Rect(320, 585, 521, 172);
		rects3[0] = new Rect(251, 26, 94, 34);
		rects3[1] = new Rect(251, 56, 94, 34);
		rects3[2] = new Rect(306, 34, 199, 34);
		rects3[3] = new Rect(306, 63, 199, 34);
	}
	
	protected override void OtherUI(){
		GUI.Label(rects3[0], "旋转");
		GUI.Label(rects3[1], "仰角");
		searchLightBlock.yaw = GUI.HorizontalSlider(rects3[2], searchLightBlock.yaw, -180, 180);
		searchLightBlock.pitch = GUI.HorizontalSlider(rects3[3], searchLightBlock.pitch, pitchRange.x, pitchRange.y);
	}
}
