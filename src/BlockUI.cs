/*
 * Base settings window for a block on the same GameObject. It draws window 9, titled with the
 * object's name. The default content is a Turn button that increments block.rotation and then
 * calls the OtherUI hook. The subclasses shown override WindowFunction and drop the Turn button.
 */
using UnityEngine;

public class BlockUI : MonoBehaviour
{
	protected Block block;
	public Rect windowRect = new Rect(407,626,257,126);
	public Rect[] rects = new Rect[1];
	protected virtual void Awake()
	{
		block = GetComponent<Block>();
		rects[0] = new Rect(84,30,94,34);
	}
	void OnGUI()
	{
		GUIHelper.SetMatrix();
		windowRect = GUI.Window(9,windowRect,WindowFunction,this.name);
	}
	protected virtual void WindowFunction(int windowID)
	{
		if(GUI.Button(rects[0],Lang.S(Lang.V.Turn)))
		{
			block.rotation++;
		}
		OtherUI();
		GUI.DragWindow();
	}
	protected virtual void OtherUI(){}
}
