/*
 * A stone block carrying a light whose red, green and blue channels each follow one input node.
 * Every write to lightcolor goes through SetColor, which clamps channels to 0..1, switches the
 * light off when all three are zero, and tints the block's material while keeping its alpha. Start
 * turns off the scene's directional light. Save and load store the node defaults and the light's
 * range, and breaking or resetting switches the light off or on with the block.
 */
using UnityEngine;
/// <summary>
/// 光 block类.
/// </summary>
public class LightBlock : StoneBlock
{
	public Light lightObj;
	public NodeIn nodeR; 
	public NodeIn nodeG;
	public NodeIn nodeB;
	public virtual Color lightcolor {
		get{ return lightObj.color;}
		set{ SetColor(value);}}
	protected void SetColor(Color value)
	{
		value.r = Mathf.Min(1,Mathf.Max(value.r,0));
		value.g = Mathf.Min(1,Mathf.Max(value.g,0));
		value.b = Mathf.Min(1,Mathf.Max(value.b,0));
		lightObj.color = value;
		if (Mathf.Approximately(value.r,0)
			&& Mathf.Approximately(value.g,0)
			&& Mathf.Approximately(value.b,0))
		{
			lightObj.enabled = false;
		}
		else
		{
			lightObj.enabled = true;
		}
		value.a = renderer.material.color.a;
		renderer.material.color = value;
	}

	/// <summary>
	/// 初始化.
	/// </summary>
	public override void Start()
	{
		base.Start();

		if (GameObject.Find("/Directional light"))
		{
			GameObject.Find("/Directional light").active = false;
		}
		//绘制红,绿以及蓝色的光.
		nodeR.cbSetI = OnSetRed;

		nodeG.cbSetI = OnSetGreen;

		nodeB.cbSetI = OnSetBlue;

	}

	private void OnSetRed(float v)
	{
		// Each channel handler reads the whole colour and changes one component, so the other two
		// keep their last values.
		Color c = lightcolor;
		c.r = v;
		lightcolor = c;
		
	}
	
	private void OnSetGreen(float v)
	{
		Color c = lightcolor;
		c.g = v;
		lightcolor = c;
		
	}
	
	private void OnSetBlue(float v)
	{
		Color c = lightcolor;
		c.b = v;
		lightcolor = c;
		
	}
	
	//存储光.
	public override void SaveOther(BECodeLib.BECode be)
	{
		// The saved colour is the nodes' default inputs, not the light's current colour.
		Vector3 color = new Vector3(nodeR.defaultI,nodeG.defaultI,nodeB.defaultI);
		be.AddNode<Vector3>("color",color);
		be.AddNode<float>("dis",lightObj.range);

	}
	//读取光.
	public override void LoadOther(BECodeLib.BECode be)
	{
		Vector3 color = Vector3.zero;
		be.GetSon("color");
		be.Read<Vector3>(out color);
		be.ToParent();
		lightcolor = new Color(color.x,color.y,color.z);
		nodeR.defaultI = color.x;
		nodeG.defaultI = color.y;
		nodeB.defaultI = color.z;
		
		// Range is optional in saved data. Without a dis entry, the light keeps its prefab range.
		if (be.GetSon("dis") != null)
		{
			float power = 0;
			be.Read<float>(out power);
			be.ToParent();
			lightObj.range = power;
		}
	}
	//break块破碎.
	public override GameObject Break()
	{
		GameObject r = base.Break();
		lightObj.enabled = false;
		return r;
		
	}
	//重设 光.
	public override void Reset()
	{
		// Only a broken, inactive block is restored; an intact one is left as is.
		if (gameObject.active)
		{
			return;
		}
		base.Reset();
		lightObj.enabled = true;
	}
}
