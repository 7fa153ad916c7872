using UnityEngine;

//a button that opens a list of buttons, one for each entry
public class Popup {
	const float lineHeight = 34;
	
	public static bool List(Rect rect, ref bool showList, ref int index, GUIContent button, string[] list) {
		return List(rect, ref showList, ref index, button, list, null);
	}
	
	//true when an entry was picked
	public static bool List(Rect rect, ref bool showList, ref int index, GUIContent button, string[] list, GUIStyle style) {
		if(style == null)
			style = GUI.skin.button;
		float h = Mathf.Min(rect.height, lineHeight);
		if(!showList) {
			showList = GUI.Button(new Rect(rect.x, rect.y, rect.width, h), button, style);
			return false;
		}
		for(int i = 0; i < list.Length; i++) {
			if(GUI.Button(new Rect(rect.x, rect.y + i * h, rect.width, h), list[i], style)) {
				index = i;
				showList = false;
				return true;
			}
		}
		return false;
	}
}
