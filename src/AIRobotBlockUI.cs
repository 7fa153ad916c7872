/*
 * Provides an editing window for one AI robot block's life count. The typed text is kept in
 * lifeNum and is written back to the block only while the NumberCheck tests accept it.
 */
using UnityEngine;
using System;

public class AIRobotBlockUI : BlockUI
{
	AIRobotBlock aiRobotBlock;
	/// <summary>
	/// Edit buffer for the text field. It is seeded from the block each time the component is
	/// enabled, so half-typed text survives between frames.
	/// </summary>
	string lifeNum;
	public Rect[] rects2 = new Rect[2];
	protected override void Awake()
	{
		base.Awake();
		aiRobotBlock = block as AIRobotBlock;
		windowRect = new Rect(469,679,186,82);
		rects2[0] = new Rect(3,32,100,34);
		rects2[1] = new Rect(105,32,63,34);
	}
	void OnEnable()
	{
		this.lifeNum = aiRobotBlock.lifeNum.ToString();
	}
	protected override void WindowFunction(int windowID)
	{
		GUI.Label(rects2[0],"总数");
		// Both NumberCheck tests must pass before Convert.ToInt32 runs. Otherwise the text is
		// tinted red and the block keeps its previous count.
		if (!NumberCheck.IsUint32(lifeNum) || !NumberCheck.IsInt32(lifeNum))
		{
			GUI.contentColor = Color.red;
		} else
		{
			aiRobotBlock.lifeNum = Convert.ToInt32(lifeNum);
		}
		lifeNum = GUI.TextField(rects2[1],lifeNum);
		GUI.DragWindow();
	}
}
