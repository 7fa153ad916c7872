// Stand-in of the engine's API: Renderer, a data holder. material hands out this renderer's own copy of the shared
// material, made the first time it is asked for, as the engine does; a material assigned to material is used as it is.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material sharedMaterial { get; set; }
		Material m_Own;

		// The world box around the mesh drawn.
		public Bounds bounds
		{
			get
			{
				SkinnedMeshRenderer skin = this as SkinnedMeshRenderer;
				MeshFilter mf = GetComponent<MeshFilter>();
				Mesh m = skin != null ? skin.sharedMesh : mf != null ? mf.sharedMesh : null;
				return m != null ? Collider.StandInWorldBox(transform, m.bounds.center, m.bounds.size) : new Bounds(transform.position, Vector3.zero);
			}
		}

		public Material material
		{
			get
			{
				if (sharedMaterial == null || !ReferenceEquals(sharedMaterial, m_Own))
				{
					Material m = sharedMaterial == null ? new Material(Shader.Find("Diffuse")) : new Material(sharedMaterial);
					m.name += " (Instance)";
					sharedMaterial = m_Own = m;
				}
				return sharedMaterial;
			}
			set { sharedMaterial = m_Own = value; }
		}
	}
}
