using UnityEngine;
/// <summary>
/// An electric terminal of a block: click an output, then an input, to wire them in the editor.
/// </summary>
public abstract class ElectricNode : MonoBehaviour
{
	public static ElectricNode selectNode;

	public abstract void DisConnect();

	void OnMouseDown()
	{
		if (CrossScene.Instance().state != CrossScene.State.LevelEditor)
		{
			return;
		}
		NodeOut nodeOut = selectNode as NodeOut;
		if (nodeOut && this is NodeIn)
		{
			nodeOut.SetNodeIn((NodeIn)this);
			selectNode = null;
		}
		else
		{
			selectNode = this;
		}
	}
}
