/*
 * Collects the enemy damage rate and health as text. When OK is pressed it checks that both parse
 * as floats, stores them on the CrossScene singleton and then advances through
 * SelectLevelUI.cbOnNext. Cancel only disables the component, which hides the window.
 */
using UnityEngine;
using BECodeLib;

public class DifficultDlg : MonoBehaviour {
	public Rect windowRect = new Rect(325, 246, 416, 239);
	public Rect[] rects = new Rect[10];
	
	private string enemyDamage = "0.5";
	private string enemyHP = "100";
	private string mouseSpeed = "2";
	
	void Start(){
		rects[0] = new Rect(15, 31, 308, 34);
		rects[1] = new Rect(325, 31, 70, 34);
		rects[2] = new Rect(15, 72, 250, 34);
		rects[3] = new Rect(325, 72, 70, 34);
		rects[4] = new Rect(15, 112, 255, 34);
		rects[5] = new Rect(325, 112, 70, 34);
		rects[6] = new Rect(46, 192, 112, 34);
		rects[7] = new Rect(260, 192, 112, 34);
		rects[8] = new Rect(15, 152, 255, 34);
		rects[9] = new Rect(325, 152, 70, 34);
	}
	
	void OnGUI () {
		GUIHelper.SetMatrix();
		
        windowRect = GUI.Window (18, windowRect, WindowFunction, Lang.S(Lang.V.DifficultSetup));
	}
    
    void  WindowFunction (int windowID) {
		GUI.Label(rects[2], Lang.S(Lang.V.EnemyDamageRate));
		enemyDamage = GUI.TextField(rects[3], enemyDamage);
		
		GUI.Label(rects[4], Lang.S(Lang.V.EnemyHealthPoint));
		enemyHP = GUI.TextField(rects[5], enemyHP);
		
		if (GUI.Button(rects[6], Lang.S(Lang.V.OK))) {
			// An invalid field is reset to its default and the click is dropped, so nothing is
			// stored until both values parse.
			if(!NumberCheck.IsFloat(enemyDamage)){
				enemyDamage = "0.5";
				return;
			}
						
			if(!NumberCheck.IsFloat(enemyHP)){
				enemyHP = "100";
				return;
			}
			
			// These run only after both checks pass, so the two settings are never applied
			// halfway.
			CrossScene.Instance().enemyDamage = System.Convert.ToSingle(enemyDamage);
			CrossScene.Instance().enemyHP = System.Convert.ToSingle(enemyHP);
			
            GetComponent<SelectLevelUI>().cbOnNext();
        }
        if (GUI.Button( rects[7],  Lang.S(Lang.V.Cancel))) {
            this.enabled = false;
        }
		GUIHelper.ShowToolTip();
        GUI.DragWindow();
    }
}
