/*
 * Shows a draggable dialog for choosing a network area from four entries with a popup list. The
 * entries are resolved to localized names once in Start. Pressing OK disables the component, which
 * stops OnGUI drawing it, and passes the chosen area to cbOnOK.
 */
using UnityEngine;
using System;

public class AreaDlg : MonoBehaviour {
	public delegate void CBOnOK(Lang.V area);
	/// <summary>
	/// Must be assigned before OK is pressed, because it is invoked without a null check.
	/// </summary>
	public CBOnOK cbOnOK;
	public Rect windowRect = new Rect(414, 194, 342, 282);
	public Rect[] rects = new Rect[2];
	bool showList = false;
	int listEntry=0;
	/// <summary>
	/// areas and names are parallel arrays, and listEntry indexes both.
	/// </summary>
	Lang.V[] areas = new Lang.V[4];
	string[] names = new string[4];
	void Start()
	{
		rects[0] = new Rect(10, 34, 325, 442);
		rects[1] = new Rect(101, 216, 158, 34);
		int a = 0;
		areas[a++] = Lang.V.NetArea_Unknow;
		areas[a++] = Lang.V.CN_TELECOM;
		areas[a++] = Lang.V.CN_UNICOM;
		areas[a++] = Lang.V.OtherArea;
		for(a=0;a<areas.Length;a++)
		{
			names[a] = Lang.S(areas[a]);
		}
	}
	void OnGUI()
	{
		GUIHelper.SetMatrix ();
		windowRect = GUI.Window (17, windowRect, WindowFunction, Lang.S(Lang.V.NetArea));
		GUIHelper.ShowToolTip ();
	}
	void WindowFunction(int windowID)
	{
		if (Popup.List (rects [0], ref showList, ref listEntry, new GUIContent (names [listEntry], Lang.S (Lang.V.FootMenuDesc)), names, null)) {
			showList = false;
		}
		GUI.DragWindow ();
		// The tooltip is forwarded only while the mouse is inside the window, measured in
		// window-local coordinates.
		if (new Rect(0,0,windowRect.width,windowRect.height).Contains(Event.current.mousePosition))
		{
			GUIHelper.tooltip = GUI.tooltip;
		}
		if (GUI.Button (rects [1], Lang.S (Lang.V.OK)))
		{
			this.enabled = false;
			cbOnOK (areas [listEntry]);
		}
	}
}
