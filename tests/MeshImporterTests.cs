/*
 * Mesh-importer tests. A suit folder under art/ is written with fixed image bytes and OBJ text,
 * then picked through the importer's file browser and saved as MeshSuit/<suit>.besharp. That file
 * is read back with BECode. Decode unpacks a mesh node's bytes so that vertices, normals, uvs and
 * triangle indexes can be compared with what the OBJ text describes.
 */
using System;
using System.IO;
using BECodeLib;
using UnityEngine;
using Xunit;

public class MeshImporterTests
{
	static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

	// Writes art/<suit>/ (skin.png, mesh/<name>.obj from name, text pairs), picks it in the file browser, loads the suit.
	static BECode Import(string suit, params string[] objs)
	{
		Host.Start("MeshImporter");
		string dir = Path.Combine("art", suit);
		Directory.CreateDirectory(Path.Combine(dir, "mesh"));
		File.WriteAllBytes(Path.Combine(dir, "skin.png"), Png);
		// objs alternates name and text, so an odd count reads past its end.
		for (int i = 0; i < objs.Length; i += 2)
		{
			File.WriteAllText(Path.Combine(dir, "mesh", objs[i] + ".obj"), objs[i + 1]);
		}
		// The button number is art's 0-based place among the current folder's directories plus
		// one. For example, it is 1 when art is the only directory, and 0 if art is missing.
		int open = Array.FindIndex(new DirectoryInfo(".").GetDirectories(), d => d.Name == "art") + 1;
		Host.Do("click Import Directory", "click Open " + open, "click " + suit, "click OK");
		BECode be = new BECode();
		be.Load("MeshSuit/" + suit + ".besharp", false);
		return be;
	}

	// MeshSerialize2's bytes: ushort vertices, int indexes, byte parts (1 normals, 2 uvs, 4 tangents), floats, ushorts.
	static (Vector3[] v, Vector3[] n, Vector2[] uv, int[] tri) Decode(BECode be, string name)
	{
		byte[] bytes;
		Assert.NotNull(be.FindNode("/mesh/" + name));
		be.Read(out bytes);
		BinaryReader r = new BinaryReader(new MemoryStream(bytes));
		int count = r.ReadUInt16(), indexes = r.ReadInt32(), parts = r.ReadByte();
		Func<bool, Vector3[]> vec3 = on => Array.ConvertAll(new int[on ? count : 0], _ => new Vector3(r.ReadSingle(), r.ReadSingle(), r.ReadSingle()));
		// The tuple's items are built left to right, so positions are read before normals, in the
		// order the bytes are laid out. The uvs only get their array here and are filled next.
		var m = (v: vec3(true), n: vec3((parts & 1) != 0), uv: new Vector2[(parts & 2) != 0 ? count : 0], tri: new int[indexes]);
		for (int i = 0; i < m.uv.Length; i++)
		{
			m.uv[i] = new Vector2(r.ReadSingle(), r.ReadSingle());
		}
		// Tangents, four floats each, are skipped.
		r.ReadBytes((parts & 4) != 0 ? count * 16 : 0);
		for (int i = 0; i < indexes; i++)
		{
			// Each index is stored as a ushort, although their count is an int.
			m.tri[i] = r.ReadUInt16();
		}
		return m;
	}

	[Fact]
	public void ImportDirectoryWritesTexturesAndMeshes()
	{
		BECode be = Import("suit",
			"quad", "v 0 0 0\nv 100 0 0\nv 100 100 0\nv 0 100 0\nvt 0 0\nvt 1 0\nvt 1 1\nvt 0 1\nvn 0 0 -1\nf 1/1/1 2/2/1 3/3/1 4/4/1\n",
			"bare", "v 0 0 0\nv 100 0 0\nv 0 100 0\nv 0 0 100\nf 1 2 3\nf 1 3 4\n");
		byte[] png;
		Assert.NotNull(be.FindNode("/texs/skin"));
		be.Read(out png);
		Assert.Equal(Png, png);
		// Coordinates are scaled by 0.01, so 100 in the file becomes 1.
		Vector3 x = new Vector3(100, 0, 0) * 0.01f, y = new Vector3(0, 100, 0) * 0.01f, z = new Vector3(0, 0, 100) * 0.01f;
		var quad = Decode(be, "quad");
		Assert.Equal(new Vector3[] { Vector3.zero, x, x + y, y }, quad.v);
		// The four-corner face is fanned from its first corner into 0,1,2 and 0,2,3.
		Assert.Equal(new int[] { 0, 1, 2, 0, 2, 3 }, quad.tri);
		// vn 0 0 -1 gives Vector3.back for all four corners.
		Assert.Equal(new Vector3[] { Vector3.back, Vector3.back, Vector3.back, Vector3.back }, quad.n);
		Assert.Equal(new Vector2[] { Vector2.zero, Vector2.right, Vector2.one, Vector2.up }, quad.uv);
		var bare = Decode(be, "bare");
		Assert.Equal(new Vector3[] { Vector3.zero, x, y, z }, bare.v);
		Assert.Equal(new int[] { 0, 1, 2, 0, 2, 3 }, bare.tri);
		Vector3 both = (Vector3.forward + Vector3.right).normalized;
		// Without vn, normals come from the faces. Face 0,1,2 gives x cross y, which is forward,
		// and face 0,2,3 gives y cross z, which is right. Corners 0 and 2 are in both faces and
		// get the normalized sum, while corners 1 and 3 get one normal each.
		Assert.Equal(new Vector3[] { both, Vector3.forward, both, Vector3.right }, bare.n);
		// With no vt lines the uv bit is clear, so no uvs are stored.
		Assert.Empty(bare.uv);
	}

	[Fact]
	public void ReaderFansFacesAndMergesSharedCorners()
	{
		var m = Decode(Import("fan", "penta", "v 0 0 0\nv 1 0 0\nv 2 1 0\nv 1 2 0\nv 0 1 0\nv 0 2 0\nf 1 2 3 4 5\nf 5 4 6\n"), "penta");
		Assert.Equal(6, m.v.Length);
		// The pentagon fans into 0,1,2, then 0,2,3, then 0,3,4. The next face uses the file's
		// corners 5, 4 and 6 as 4, 3 and 5, so shared corners are not duplicated and six vertices
		// remain.
		Assert.Equal(new int[] { 0, 1, 2, 0, 2, 3, 0, 3, 4, 4, 3, 5 }, m.tri);
	}
}
