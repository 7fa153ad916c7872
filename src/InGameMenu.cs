/*
 * Draws a small draggable menu window. Its Back button returns to the hall through CrossScene, and
 * its Cancel button hides the menu by disabling this component.
 */
using UnityEngine;

public class InGameMenu : MonoBehaviour{
  private Rect windowRect = new Rect(441, 261, 200, 180);
  
  void OnGUI () {
		GUIHelper.SetMatrix();
		
        windowRect = GUI.Window (12, windowRect, WindowFunction, Lang.S(Lang.V.Game_Menu));
 } 
  void  WindowFunction (int windowID) {
		if (GUI.Button(new Rect(50, 50, 100, 40), Lang.S(Lang.V.Back))) {
			CrossScene.Instance().OnHall();
        }
        if (GUI.Button( new Rect(50, 100, 100, 40),  Lang.S(Lang.V.Cancel))) {
            enabled = false;
        }
        GUI.DragWindow();
    }
}
