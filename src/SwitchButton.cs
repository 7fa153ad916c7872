using UnityEngine;
/// <summary>
/// The button of a SwitchBlock: a click turns the switch on or off.
/// </summary>
public class SwitchButton : MonoBehaviour
{
	private SwitchBlock block;

	void Start()
	{
		block = transform.parent.GetComponent<SwitchBlock>();
	}

	private void OnMouseDown()
	{
		Press();
		if (CrossScene.Instance().boolOnline)
		{
			block.plane.GetComponents<NetworkView>()[0].RPC("RPCPressSwitch"
			                                               , RPCMode.Others
			                                               , (int)block.posX
			                                               , (int)block.posY
			                                               , (int)block.posZ);
		}
	}

	public void Press()
	{
		block.isOn = !block.isOn;
		block.pOut.I = block.isOn ? block.pIn.I : 0;
	}
}
