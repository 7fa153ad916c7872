/*
 * Shows a foot-state picker for the frame given to SetFocus and writes the chosen state back onto
 * that frame; nothing is drawn until a frame is focused.
 */
using UnityEngine;

public class FrameUI : MonoBehaviour {
	private string[] list=new string[10];
	public GUISkin skin;
	public Rect windowRect=new Rect(842,176,180,424);
	AnimSet animSet;
	bool showList;
	public Rect[] rects=new Rect[2];
	
	void Start () {
		rects[0]=new Rect(12,34,163,34);
		rects[1]=new Rect(0,200,187,34);
		int i=0;
		// Label order must follow FootState numbering, since the selected index is cast straight
		// to FootState.
		list[i++]=Lang.S(Lang.V.Foot_Stay);
		list[i++]=Lang.S(Lang.V.Foot_Foward);
		list[i++]=Lang.S(Lang.V.Foot_Back);
		list[i++]=Lang.S(Lang.V.Foot_Left);
		list[i++]=Lang.S(Lang.V.Foot_Right);
		list[i++]=Lang.S(Lang.V.Foot_Rush);
		list[i++]=Lang.S(Lang.V.Foot_RushBack);
		list[i++]=Lang.S(Lang.V.Foot_RushLeft);
		list[i++]=Lang.S(Lang.V.Foot_RushRight);
		list[i++]=Lang.S(Lang.V.Foot_Jump);

	}
	public int selGridInt=0;
	void OnGUI () {
		if(!focusFrame)
		{
			return;
		}
		GUIHelper.SetMatrix(skin);
		windowRect=GUI.Window(19,windowRect,WindowFunction,Lang.S(Lang.V.FootMenu));
		GUIHelper.ShowToolTip();
	}
	
	void WindowFunction(int windowID){

		int val=(int)focusFrame.footState;
		if(Popup.List(rects[0],ref showList,ref val,new GUIContent(list[val],Lang.S(Lang.V.FootMenuDesc)),list)){
			focusFrame.footState=(FootState)val;
		}
		GUI.DragWindow();
		// The tooltip is only taken over while the mouse is inside this window.
		if(new Rect(0,0,windowRect.width,windowRect.height).Contains(Event.current.mousePosition)){
			GUIHelper.tooltip=GUI.tooltip;
		}
	}


	AnimFrame focusFrame;
	public void SetFocus(AnimFrame frame){
		focusFrame=frame;
	}
}
