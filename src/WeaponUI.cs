/*
 * Extends the object panel with a "Key:" row that shows the weapon's key. Clicking it opens
 * KeyCodeUI, whose OnRecordKey callback writes the chosen key back to the Weapon.
 */
using UnityEngine;

public class WeaponUI : ObjUI {
	private Weapon weapon;
	public Rect[] rects2 = new Rect[2];
	
	protected void OnEnable(){
		base.OnEnable();
		// The Weapon is fetched on every enable, before OtherUI reads it.
		weapon = GetComponent<Weapon>();
	}
	
	protected override void Start() {
		base.Start();
		windowRect2 = new Rect(467, 8, 165, 90);
		rects[0] = new Rect(88, 11, 70, 34);
		rects2[0] = new Rect(9, 47, 54, 42);
		rects2[1] = new Rect(64, 47, 91, 34);
	}

	protected override void OtherUI()
	{
		GUI.Label(rects2[0], "Key:");
		if(GUI.Button(rects2[1], weapon.keyCode.ToString())){
			KeyCodeUI kcu = GameObject.Find("/Main Camera").GetComponent<KeyCodeUI>();
			kcu.cbOnOK = OnRecordKey;
			kcu.enabled = true;
		}
	}

	void OnRecordKey(KeyCode keycode)
	{
		weapon.keyCode = keycode;
	}
}
