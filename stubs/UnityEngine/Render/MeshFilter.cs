// Stand-in of the engine's API: MeshFilter. mesh hands out this filter's own copy of the shared mesh, made the first
// time it is asked for, as the engine does; a mesh assigned to mesh is used as it is.
namespace UnityEngine
{
	public sealed class MeshFilter : Component
	{
		public Mesh sharedMesh { get; set; }
		Mesh m_Own;

		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null || !ReferenceEquals(sharedMesh, m_Own))
				{
					sharedMesh = m_Own = sharedMesh == null ? new Mesh() : sharedMesh.StandInInstance();
				}
				return sharedMesh;
			}
			set { sharedMesh = m_Own = value; }
		}
	}
}
