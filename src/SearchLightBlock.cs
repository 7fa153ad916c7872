/*
 * A light block whose yaw turns trans about Y and whose pitch tilts the light's own transform;
 * both angles are stored in saved data. It moves back to the Default layer after planting. Its
 * Break does nothing and returns null, so damage leaves it standing.
 */
using UnityEngine;
/// <summary>
/// 探照灯类.
/// </summary>
public class SearchLightBlock : LightBlock
{
	public float yaw
	{
		get{ return m_yaw;}
		set {
			m_yaw = value;
			trans.localRotation = Quaternion.Euler(-90,value,0);
		}

	}
	
	public float pitch
	{
		get{ return m_pitch;}
		set {
			m_pitch = value;
			lightObj.transform.localRotation = Quaternion.Euler(value,0,0);
		}
		
	}

	public override void Plant()
	{
		base.Plant();
		
		gameObject.layer = LayerMask.NameToLayer("Default");

	}

	public override void SaveOther(BECodeLib.BECode be)
	{
		base.SaveOther(be);
		be.AddNode<float>("yaw",m_yaw);
		be.AddNode<float>("pitch",m_pitch);
	}
	public override void LoadOther(BECodeLib.BECode be)
	{
		base.LoadOther(be);
		float f = 0;
		be.GetSon("yaw");
		be.Read<float>(out f);
		be.ToParent();
		yaw = f;

		be.GetSon("pitch");
		be.Read<float>(out f);
		be.ToParent();
		pitch = f;
	}
	public override GameObject Break()
	{
		return null;
	}
	
	float m_yaw;
	/// <summary>
	/// The default is assigned without the setter, so -100 reaches the light only once pitch is
	/// assigned, as LoadOther does.
	/// </summary>
	float m_pitch = -100;
}
