using UnityEngine;
/// <summary>
/// Sets the gravity of a game: the normal gravity times its input.
/// </summary>
public class GravityElectric : Block
{
	public NodeIn nodeIn;
	Vector3 normalGravity = new Vector3(0,-9.81f,0);

	public override void Start()
	{
		base.Start();
		nodeIn.cbSetI = OnSetInput;
	}

	private void OnSetInput(float v)
	{
		if (CrossScene.Instance().state == CrossScene.State.Game)
		{
			Physics.gravity = normalGravity * v;
		}
	}

	void OnDestroy()
	{
		if (CrossScene.Instance().state == CrossScene.State.Game)
		{
			Physics.gravity = normalGravity;
		}
	}
}
