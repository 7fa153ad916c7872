/*
 * Static helpers that scale IMGUI drawing from a 1024 by 768 design size to the screen, map the
 * mouse into that space and draw a tooltip box beside the pointer.
 */
using UnityEngine;

class GUIHelper{
	public static GUISkin skin;

	public static float designWidth = 1024;
	public static float designHeight = 768;
	
	public static string tooltip = string.Empty;
	
	public static void SetMatrix(){
		SetMatrix(skin);
	}
	
	public static void SetMatrix(GUISkin s){
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / designWidth, Screen.height / designHeight, 1));
		// A missing skin falls back to the shared static skin.
		if(s){
			GUI.skin = s;
		}else{
			GUI.skin = skin;
		}
	}
	
	public static Vector2 GetMousePos(){
		return new Vector2(Input.mousePosition.x / Screen.width * designWidth, Input.mousePosition.y / Screen.height * designHeight);
	}
	
	public static void ShowToolTip(){
		string ttStr;
		if(GUI.tooltip.Length>0){
			ttStr = GUI.tooltip;
		}else{
			ttStr = tooltip;
		}
		if(ttStr.Length>0){
			// The box height grows with text length: 40 characters give 40/18+1 = 3 lines, which
			// makes a 150-pixel box.
			int lines = ttStr.Length / 18 + 1;
			GUI.skin = skin;
			GUI.contentColor = new Color(0.8f, 0.8f, 1, 1);
			// The matrix is reset so the box is placed in real pixels. Mouse y is flipped because
			// Input counts from the bottom.
			GUI.matrix = Matrix4x4.identity;
			Rect ttRect = new Rect(Input.mousePosition.x+20, Screen.height-Input.mousePosition.y+20, 400, 50 * lines);
			if(ttRect.xMax > Screen.width){
				ttRect = new Rect(Screen.width - ttRect.width, ttRect.yMin, ttRect.width, ttRect.height);
			}
			if(ttRect.yMax > Screen.height){
				ttRect = new Rect(ttRect.xMin, Screen.height - ttRect.height, ttRect.width, ttRect.height);
			}
			GUI.depth = 0;
			GUI.Box(ttRect, ttStr);
		}
	}
}
