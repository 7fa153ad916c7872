// Stand-in of the engine's API: Mesh, an asset holding its arrays. The arrays are handed out as copies, as the engine
// does (empty where unset); bounds and normals are computed for real.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0], m_Normals = new Vector3[0];
		Vector2[] m_UV = new Vector2[0], m_UV2 = new Vector2[0];
		Vector4[] m_Tangents = new Vector4[0];
		int[] m_Triangles = new int[0];
		BoneWeight[] m_BoneWeights = new BoneWeight[0];
		Matrix4x4[] m_Bindposes = new Matrix4x4[0];

		public Bounds bounds { get; set; }

		static T[] Copy<T>(T[] a)
		{
			return a == null ? new T[0] : (T[])a.Clone();
		}

		public Vector3[] vertices
		{
			get { return Copy(m_Vertices); }
			set { m_Vertices = Copy(value); RecalculateBounds(); }
		}

		public int vertexCount
		{
			get { return m_Vertices.Length; }
		}

		public int[] triangles
		{
			get { return Copy(m_Triangles); }
			set { m_Triangles = Copy(value); RecalculateBounds(); }
		}

		public Vector3[] normals { get { return Copy(m_Normals); } set { m_Normals = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_UV); } set { m_UV = Copy(value); } }
		// The second uv set (uv2 in later versions).
		public Vector2[] uv1 { get { return Copy(m_UV2); } set { m_UV2 = Copy(value); } }
		public Vector4[] tangents { get { return Copy(m_Tangents); } set { m_Tangents = Copy(value); } }
		public BoneWeight[] boneWeights { get { return Copy(m_BoneWeights); } set { m_BoneWeights = Copy(value); } }
		public Matrix4x4[] bindposes { get { return Copy(m_Bindposes); } set { m_Bindposes = Copy(value); } }

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_UV = new Vector2[0];
			m_UV2 = new Vector2[0];
			m_Tangents = new Vector4[0];
			m_Triangles = new int[0];
			m_BoneWeights = new BoneWeight[0];
			bounds = new Bounds();
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				bounds = new Bounds();
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			foreach (Vector3 v in m_Vertices)
			{
				b.Encapsulate(v);
			}
			bounds = b;
		}

		// Each vertex gets the sum of the face normals of its triangles, each as long as twice the face's area, normalized.
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += f;
				n[b] += f;
				n[c] += f;
			}
			for (int i = 0; i < n.Length; i++)
			{
				n[i] = n[i].normalized;
			}
			m_Normals = n;
		}

		// The copy a MeshFilter makes of its shared mesh the first time its mesh is asked for.
		internal Mesh StandInInstance()
		{
			Mesh m = new Mesh();
			m.name = name + " Instance";
			m.m_Vertices = m_Vertices;
			m.m_Normals = m_Normals;
			m.m_UV = m_UV;
			m.m_UV2 = m_UV2;
			m.m_Tangents = m_Tangents;
			m.m_Triangles = m_Triangles;
			m.m_BoneWeights = m_BoneWeights;
			m.m_Bindposes = m_Bindposes;
			m.bounds = bounds;
			return m;
		}
	}
}
