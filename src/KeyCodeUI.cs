/*
 * Captures one key or mouse button and passes it to cbOnOK, then disables itself; Cancel disables
 * without a callback. cbOnOK must be set before enabling.
 */
using UnityEngine;

public class KeyCodeUI : MonoBehaviour {
	
	public delegate void CBOnOK(KeyCode code);
	public CBOnOK cbOnOK;
	
	public Rect windowRect=new Rect(436,15,342,140);
	public Rect[] rects=new Rect[5];
	
	void Start () {
		rects[0]=new Rect(18,62,100,34);
		rects[1]=new Rect(120,62,100,34);
		rects[2]=new Rect(225,62,100,34);
		rects[3]=new Rect(120,99,100,34);
		rects[4]=new Rect(20,30,400,44);
	}
	
	void OnGUI () {
		GUIHelper.SetMatrix();
		windowRect=GUI.Window(5,windowRect,WindowFunction, "KeyCode Record");
		
	}
	void Update(){
		if(Input.anyKeyDown){
			// Scans codes below Mouse0 only, so mouse buttons come solely from the window buttons.
			for(KeyCode i=KeyCode.Backspace;i<KeyCode.Mouse0;i++){
				if(Input.GetKeyDown(i)){
					cbOnOK(i);
					enabled=false;
					return;
				}
			}
		}
	}
	
	void WindowFunction(int windowID){
		GUI.Label(rects[4],Lang.S(Lang.V.Press_any_key));
		if(GUI.Button(rects[0],Lang.S(Lang.V.MouseLeft))){
			cbOnOK(KeyCode.Mouse0);
			enabled=false;
		}
		// Unity numbers middle as Mouse2 and right as Mouse1.
		if(GUI.Button(rects[1],Lang.S(Lang.V.MouseMiddle))){
			cbOnOK(KeyCode.Mouse2);
			enabled=false;
			
		}
		if(GUI.Button(rects[2],Lang.S(Lang.V.MouseRight))){
			cbOnOK(KeyCode.Mouse1);
			enabled=false;
		}
		if(GUI.Button(rects[3],Lang.S(Lang.V.Cancel))){
			enabled=false;
		}
		GUI.DragWindow();
	}
}
