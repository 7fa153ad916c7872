/*
 * Provides a colour picker window that draws a texture and reports left-button presses or drags
 * over it to the ColorBlock. The click is reported as UV coordinates scaled to integers from 0 to
 * 1000.
 */
using UnityEngine;
using System;

public class ColorBlockUI : BlockUI {
	ColorBlock colorBlock;
	public Texture2D tex;
	public Rect[] rects2 = new Rect[1];
	protected override void Awake()
	{
		base.Awake();
		colorBlock = GetComponent<ColorBlock>();
		windowRect = new Rect(670,352,350,371);
		rects2[0] = new Rect(9,32,333,327);
	}
	protected override void WindowFunction(int windowID)
	{
		GUI.DrawTexture(rects2[0],tex);
		if (rects2[0].Contains(Event.current.mousePosition))
		{
			if(Event.current.type == EventType.MouseDrag && Event.current.button == 0)
			{
				PickColor();
				// Returning here skips GUI.DragWindow, so dragging across the texture picks
				// colours instead of moving the window.
				return;
			}
			else if(Event.current.type == EventType.MouseDown && Event.current.button == 0)
			{
				PickColor();
			}
		}
		GUI.DragWindow();
	}
	void PickColor()
	{
		// The mouse position is made relative to the texture rect and scaled to 0–1000 on each
		// axis. For example, a point 166.5 px into the 333 px width gives x = 500.
		Vector2 u = new Vector2(Event.current.mousePosition.x - rects2[0].xMin,Event.current.mousePosition.y - rects2[0].yMin);
		u.x = (int)((u.x / rects2[0].width) * 1000);
		u.y = (int)((u.y / rects2[0].height) * 1000);
		colorBlock.SetUV(u);
	}
}
