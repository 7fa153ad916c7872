/*
 * Puts a level piece on a cell of the ground plane, tracks the editor's focused and hovered blocks
 * in statics, and saves or loads itself in a BECode tree. Save adds a child named after the
 * GameObject, steps into it, writes x, y, z and rot, then SaveOther, and steps back out. Load
 * expects the cursor on that child and reads the same nodes. It then places the block in /Plane's
 * buildings grid and runs LoadOther and Plant.
 */
using UnityEngine;
using BECodeLib;
/// <summary>
/// A level piece standing on a cell of its GroundPlane.
/// </summary>
public class Block : GameObj
{
	public static Block focusBlock;
	public static Block mouseInBlock;
	public GroundPlane plane;
	public byte posX;
	public byte posY;
	public byte posZ;
	public int meshIndex;
	public Lang.V descEnum;
	public Texture2D logo;
	int m_rotation;
	Quaternion baseRotation;

	//turns by a quarter each step
	public int rotation
	{
		get{ return m_rotation;}
		set
		{
			// Example: 5 % 4 gives 1, a 90-degree turn about Y applied on top of the rotation
			// taken in Awake.
			m_rotation = value % 4;
			transform.rotation = Quaternion.Euler(0,90 * m_rotation,0) * baseRotation;
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Kept so every turn is measured from the starting rotation rather than added to the last
		// one.
		baseRotation = transform.rotation;
	}

	public override void Start()
	{
		base.Start();
		// Only the focused block keeps its BlockUI enabled.
		if (focusBlock != this)
		{
			SetUI(false);
		}
	}

	public virtual void Plant()
	{
		plane = transform.parent.GetComponent<GroundPlane>();
	}

	public virtual void Reset()
	{
	}

	public virtual void NotifyFloorBreak()
	{
	}

	void SetUI(bool b)
	{
		BlockUI ui = GetComponent<BlockUI>();
		if (ui)
		{
			ui.enabled = b;
		}
	}

	public void LoseFocus()
	{
		SetUI(false);
		if (focusBlock == this)
		{
			focusBlock = null;
		}
	}

	void OnMouseDown()
	{
		if (CrossScene.Instance().state != CrossScene.State.LevelEditor)
		{
			return;
		}
		if (focusBlock)
		{
			focusBlock.LoseFocus();
		}
		focusBlock = this;
		SetUI(true);
	}

	void OnMouseEnter()
	{
		mouseInBlock = this;
	}

	void OnMouseExit()
	{
		if (mouseInBlock == this)
		{
			mouseInBlock = null;
		}
	}

	public override void Save(BECode be)
	{
		be.AddNode<string>(name,string.Empty);
		// GetLastSon steps into the new node so the following AddNode calls become its children;
		// the final ToParent returns to the caller's node.
		be.GetLastSon();
		be.AddNode<byte>("x",posX);
		be.AddNode<byte>("y",posY);
		be.AddNode<byte>("z",posZ);
		be.AddNode<int>("rot",m_rotation);
		SaveOther(be);
		be.ToParent();
	}

	public override void Load(BECode be)
	{
		int rot;
		be.GetSon("x");
		be.Read<byte>(out posX);
		be.ToParent();
		be.GetSon("y");
		be.Read<byte>(out posY);
		be.ToParent();
		be.GetSon("z");
		be.Read<byte>(out posZ);
		be.ToParent();
		be.GetSon("rot");
		be.Read<int>(out rot);
		be.ToParent();
		GroundPlane gp = GameObject.Find("/Plane").GetComponent<GroundPlane>();
		transform.position = gp.GetWorldPos(posX,posY,posZ);
		transform.parent = gp.transform;
		gp.buildings[posX,posY,posZ] = this;
		rotation = rot;
		LoadOther(be);
		Plant();
	}

	//the defaults of the block's inputs, and the radius of its child "Sphere" where it has one
	public virtual void SaveOther(BECode be)
	{
		// Inputs are keyed by their order among child NodeIn components, as in0, in1 and so on.
		NodeIn[] ins = GetComponentsInChildren<NodeIn>();
		for (int i = 0 ; i < ins.Length ; i++)
		{
			be.AddNode<float>("in" + i,ins[i].defaultI);
		}
		Transform sphere = transform.Find("Sphere");
		if (sphere)
		{
			be.AddNode<float>("radius",sphere.localScale.x);
		}
	}

	public virtual void LoadOther(BECode be)
	{
		NodeIn[] ins = GetComponentsInChildren<NodeIn>();
		for (int i = 0 ; i < ins.Length ; i++)
		{
			if (be.GetSon("in" + i) != null)
			{
				be.Read<float>(out ins[i].defaultI);
				be.ToParent();
			}
		}
		Transform sphere = transform.Find("Sphere");
		if (sphere && be.GetSon("radius") != null)
		{
			float r;
			be.Read<float>(out r);
			be.ToParent();
			sphere.localScale = Vector3.one * r;
		}
	}
}
