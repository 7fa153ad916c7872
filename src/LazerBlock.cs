/*
 * Shows a beam whose visibility and opacity follow the current on its input node. Each physics
 * step traces the beam straight down the block's local negative Y axis, ending at the first
 * collider hit outside the Ignore Raycast layer or at 10000 units.
 */
using UnityEngine;
/// <summary>
/// 激光束类.
/// </summary>
public class LazerBlock : Block 
{
	public NodeIn pIn;
	public NodeOut pOut;
	LineRenderer line;
	Color lineC;
	int layerMask;
	float length;
	float oriDis = 0.1f;
	
	
	/// <summary>
	/// 开始 初始化.
	/// </summary>
	public override void Start ()
	{
		base.Start();
		// Mask of every layer except Ignore Raycast.
		layerMask = ~(1<<LayerMask.NameToLayer("Ignore Raycast"));
		//引用发射电流的输入
		pIn.cbSetI = OnSetInput;
		//激光束
		line = GetComponent<LineRenderer>();
		lineC = line.material.color;
	}
	/// <summary>
	///绘制激光.
	/// </summary>
	private void OnSetInput(float v)
	{
		if (v > 0)
		{
			//激光器发射 光线
			line.enabled = true;
			// Opacity is the input clamped to 0..1: 2.5 gives 1, and 0.4 gives 0.4.
			lineC.a = Mathf.Min(1,Mathf.Max(0,v));
			line.material.color = lineC;

		}
		else
		{
			//激光器发射完毕
			line.enabled = false;
		}
	}
	/// <summary>
	/// 每帧初始化.
	/// </summary>
	protected override void FixedUpdate ()
	{
		base.FixedUpdate();
		RaycastHit rayHit;
		//获取激光发射 点
		Vector3 startPos = transform.localToWorldMatrix.MultiplyPoint3x4(Vector3.down*oriDis);
		Vector3 endPos = transform.localToWorldMatrix.MultiplyPoint3x4(Vector3.down*10000);
		if (Physics.Linecast(startPos,endPos,out rayHit,layerMask))
		{
			//判断激光 first hit 对象。
			line.SetPosition(0,startPos);
			line.SetPosition(1,rayHit.point);
			// The distance to the hit is stored. When nothing is hit, the last stored value stays.
			length = rayHit.distance;
		}
		else
		{
			line.SetPosition(0,startPos);
			line.SetPosition(1,endPos);
		}
	}
}
