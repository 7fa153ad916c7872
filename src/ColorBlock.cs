using UnityEngine;
using BECodeLib;
/// <summary>
/// A block coloured from a point of its texture.
/// </summary>
public class ColorBlock : Block
{
	Vector2 uv;
	bool boolPicked;

	//u: the point on the texture, 0..1000 from the top left
	public void SetUV(Vector2 u)
	{
		uv = u;
		boolPicked = true;
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		Vector2[] uvs = new Vector2[mesh.vertexCount];
		for (int i = 0 ; i < uvs.Length ; i++)
		{
			uvs[i] = new Vector2(u.x / 1000,1 - u.y / 1000);
		}
		mesh.uv = uvs;
	}

	public override void SaveOther(BECode be)
	{
		base.SaveOther(be);
		if (boolPicked)
		{
			be.AddNode<Vector3>("uv",new Vector3(uv.x,uv.y,0));
		}
	}

	public override void LoadOther(BECode be)
	{
		base.LoadOther(be);
		if (be.GetSon("uv") != null)
		{
			Vector3 u;
			be.Read<Vector3>(out u);
			be.ToParent();
			SetUV(new Vector2(u.x,u.y));
		}
	}
}
