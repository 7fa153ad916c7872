/*
 * Turns a mouse click on a button model into press and release callbacks carrying this button's
 * index, and mirrors them to other players through the plane's RPCs. Pressing shifts the button
 * 0.01 along local Z and calls cbPress, and releasing moves it back and calls cbRelease. In the
 * Game state a click counts only while the camera is close enough, as tracked by OnMouseOver,
 * which also swaps the shader to show when the button is reachable.
 */
using UnityEngine;
/// <summary>
/// 控制台类.
/// </summary>
public class PressButton : MonoBehaviour 
{
	private SwitchBlock block;
	private Vector3 normalPos;
	private Vector3 pressPos;
	public int index;
	private bool boolInRange;
	public float maxPressDistance = 250;
	//按钮监听者.
	public delegate void CBPress(int index);
	public delegate void  CBRelease(int index);
	public CBPress cbPress;
	public CBRelease cbRelease;
	/// <summary>
	/// 硬件按踏时 初始化父物体方块，改变监听对象
	/// </summary>
	void Start()
	{
		normalPos = transform.localPosition;
		//改变按下时z轴的位置
		pressPos  = normalPos;
		pressPos.z -= 0.01f;
		// The parent SwitchBlock supplies the plane and the grid coordinates sent with the RPCs.
		block = transform.parent.GetComponent<SwitchBlock>();
		//按钮监听者对象:按钮被按下的瞬间 父物体为开关按钮控制台.
	}
	/// <summary>
	/// 按钮检测：在一帧内 ，硬件监听者对象是否按键触发和按下.
	/// </summary>
	private void OnMouseDown()
	{
		if (CrossScene.Instance().state == CrossScene.State.Game
		    && !boolInRange)
		{
			return;
		}
		Press();
		
		if (CrossScene.Instance().boolOnline )
		{
			block.plane.networkView.RPC ("RPCPressButton"
			                             , RPCMode.Others
			                             , (int)block.posX
			                             , (int)block.posY
			                             , (int)block.posZ
			                             ,index);
		}

	}
	/// <summary>
	/// Called both by a local click and by the plane's RPC handler. cbPress is invoked directly, so
	/// the owning block must have assigned it first.
	/// </summary>
	public void Press()
	{
		transform.localPosition = pressPos;
		cbPress(index);

	}
	/// <summary>
	/// 方块 鼠标响应.
	/// </summary>
	private void OnMouseUp()
	{
		//a press that was refused left the button up: nothing to release
		if (transform.localPosition != pressPos)
		{
			return;
		}
		Release();
		if (CrossScene.Instance().boolOnline )
		{
			block.plane.networkView.RPC ("RPCReleaseButton"
			                             , RPCMode.Others
			                             , (int)block.posX
			                             , (int)block.posY
			                             , (int)block.posZ
			                             , index);
		}
	}
	public void Release()
	{
		transform.localPosition = normalPos;
		cbRelease(index);
	}
	
	private bool InRange()
	{
		// Squared distance is compared, so the default of 250 allows about 15.8 units.
		return (transform.position-Camera.mainCamera.transform.position).sqrMagnitude < maxPressDistance;
	}
	
	void OnMouseOver()
	{
		if (InRange())
		{
			// The shader is swapped only when crossing the range boundary, not every frame.
			if (!boolInRange)
			{
				renderer.material.shader = Shader.Find("Self-Illumin/Diffuse");
			}
			boolInRange =true;
		}
		else 
		{
			if (boolInRange)
			{
				renderer.material.shader = Shader.Find("Specular");
			}
			boolInRange =false;
		}
	}
	
	void OnMouseExit()
	{
		if (boolInRange)
		{
			renderer.material.shader = Shader.Find("Specular");
		}
		boolInRange =false;
	}
	
}
