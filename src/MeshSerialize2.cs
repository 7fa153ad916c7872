using UnityEngine;
using System.IO;

//a mesh as bytes, little endian: ushort vertex count, int index count, byte parts (1 normals, 2 uvs, 4 tangents),
//then the vertices, normals, uvs and tangents as floats and the triangles as ushort indexes
public class MeshSerialize2 {
	
	public static byte[] WriteMesh(Mesh mesh, bool saveTangents) {
		Vector3[] vertices = mesh.vertices;
		Vector3[] normals = mesh.normals;
		Vector2[] uv = mesh.uv;
		Vector4[] tangents = mesh.tangents;
		int[] triangles = mesh.triangles;
		int n = vertices.Length;
		bool hasNormals = normals != null && normals.Length == n;
		bool hasUV = uv != null && uv.Length == n;
		saveTangents = saveTangents && tangents != null && tangents.Length == n;
		
		MemoryStream stream = new MemoryStream();
		BinaryWriter w = new BinaryWriter(stream);
		w.Write((ushort)n);
		w.Write(triangles.Length);
		w.Write((byte)((hasNormals ? 1 : 0) | (hasUV ? 2 : 0) | (saveTangents ? 4 : 0)));
		foreach(Vector3 v in vertices) {
			w.Write(v.x); w.Write(v.y); w.Write(v.z);
		}
		if(hasNormals) {
			foreach(Vector3 v in normals) {
				w.Write(v.x); w.Write(v.y); w.Write(v.z);
			}
		}
		if(hasUV) {
			foreach(Vector2 v in uv) {
				w.Write(v.x); w.Write(v.y);
			}
		}
		if(saveTangents) {
			foreach(Vector4 v in tangents) {
				w.Write(v.x); w.Write(v.y); w.Write(v.z); w.Write(v.w);
			}
		}
		foreach(int i in triangles)
			w.Write((ushort)i);
		w.Close();
		return stream.ToArray();
	}
}
