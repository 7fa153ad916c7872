/*
 * Provides an editing window for the four float rates of an AddElectric block. Each rate has a
 * coloured label and a text field at rects2[i*2] and rects2[i*2+1]. Text is held in string buffers
 * seeded in OnEnable, and a rate is written back only when its text parses as a float.
 */
using UnityEngine;
using System;

public class AddElectricUI : BlockUI {
	AddElectric addElectric;
	public Rect[] rects2 = new Rect[8];
	/// <summary>
	/// One text buffer per rate. The loops assume addElectric.rates has at least this many entries.
	/// </summary>
	string[] rates = new string[4];
	Color[] colors = new Color[4];
	protected override void Awake()
	{
		base.Awake();
		addElectric = block as AddElectric;
		windowRect = new Rect(451,565,186,194);
		rects2[0] = new Rect(3,32,100,34);
		rects2[1] = new Rect(105,32,63,34);
		rects2[2] = new Rect(3,70,100,34);
		rects2[3] = new Rect(105,70,63,34);
		rects2[4] = new Rect(3,108,100,34);
		rects2[5] = new Rect(105,108,63,34);
		rects2[6] = new Rect(3,146,100,34);
		rects2[7] = new Rect(105,146,63,34);
		colors[0] = Color.red;
		colors[1] = Color.yellow;
		colors[2] = Color.blue;
		colors[3] = Color.green;
	}
	void OnEnable()
	{
		for(int i=0;i<rates.Length;i++)
		{
			rates[i] = addElectric.rates[i].ToString();
		}
	}
	protected override void WindowFunction(int windowID)
	{
		for(int i=0;i<rates.Length;i++)
		{
			GUI.contentColor = colors[i];
			GUI.Label(rects2[i * 2],"rate" + i.ToString());
			if (!NumberCheck.IsFloat(this.rates[i]))
			{
				GUI.contentColor = Color.red;
			}else
			{
				GUI.contentColor = Color.white;
				// Comparing against the value's own ToString skips the write on frames where the
				// text already matches the stored number.
				if (addElectric.rates[i].ToString() != rates[i])
				{
					// This local shadows the rates field, so this.rates is used for the text. The
					// modified array is assigned back through addElectric.rates.
					float[] rates = addElectric.rates;
					rates[i] =  Convert.ToSingle(this.rates[i]);
					addElectric.rates = rates;
				}
			}
			rates[i] = GUI.TextField(rects2[i * 2 + 1],rates[i]);
		}
		GUI.DragWindow();
	}
}
