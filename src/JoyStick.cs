/*
 * Maps six buttons onto four output nodes. Buttons 0 and 1 drive verticalNode to 1 and -1, buttons
 * 2 and 3 drive horizontalNode to -1 and 1, and buttons 4 and 5 set aNode and bNode to 1.
 * Releasing either button of a pair zeroes that pair's axis.
 */
using UnityEngine;
/// <summary>
/// Block 中 控制台类.
/// </summary>
public class JoyStick : ButtonBlock 
{
	
	public NodeOut verticalNode;
	public NodeOut horizontalNode;
	public NodeOut aNode;
	public NodeOut bNode;
	
	//当按钮按下时触发.
	protected override void OnPress(int index)
	{
		switch (index)
		{
			case 0 : verticalNode.I = 1; break;
			case 1 : verticalNode.I = -1; break;
			case 2 : horizontalNode.I = -1; break;
			case 3 : horizontalNode.I = 1; break;
			case 4 : aNode.I = 1; break;
			case 5 : bNode.I = 1; break;
		}
	}
	//当按钮松开时触发
	protected override void OnRelease(int index)
	{
		switch (index)
		{
			case 0 : verticalNode.I = 0; break;
			case 1 : verticalNode.I = 0; break;
			case 2 : horizontalNode.I = 0; break;
			case 3 : horizontalNode.I = 0; break;
			case 4 : aNode.I = 0; break;
			case 5 : bNode.I = 0; break;
		}
	}
}
