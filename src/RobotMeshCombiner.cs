/*
 * Merges a robot's child meshes that share the Shoulder material into one mesh drawn by a
 * SkinnedMeshRenderer, with each part acting as a rigid bone. The public Combine looks up the mesh
 * by the robot's birthPoint file. The private Combine builds a mesh only when none is cached, and
 * the result is stored back, so robots from the same file share one mesh. The renderer and bones
 * are set up on every call.
 */
using UnityEngine;
using System.Collections;

public class RobotMeshCombiner : ScriptableObject {
	private struct MeshInfor {
	  public Mesh mesh;
	  public int vertexOffset;
	  public Transform trans;
	}
	/// <summary>
	/// Keys are birthPoint file strings and values are combined Mesh objects; entries are never
	/// removed.
	/// </summary>
	static Hashtable meshHash = new Hashtable();
	public static void Combine(GameObject target) {
		string file = target.GetComponent<BodyState>().birthPoint.file;
		// as Mesh yields null for a missing key, which makes the private Combine build a new mesh.
		Mesh comboMesh = meshHash[file] as Mesh;
		Combine(target, ref comboMesh);
		meshHash[file] = comboMesh;
	}
	
	/// <summary>
	/// The old works is rigidbody. However it fails to wrap the vertex
	/// This works combine all mesh and make it can wrap vertex.
	/// </summary>
	/// <param name='target'>
	/// Target.
	/// </param>
	private static void Combine(GameObject target, ref Mesh combineMesh) {
		Material material = target.transform.Find("Shoulder").GetComponent<MeshRenderer>().sharedMaterial;
		// Includes inactive children; only those whose renderer shares the Shoulder material are
		// kept.
		MeshFilter[] meshFilters = target.GetComponentsInChildren<MeshFilter>(true);

 		System.Collections.Generic.List<MeshFilter> validMeshFilters = new System.Collections.Generic.List<MeshFilter>();
		
		foreach(MeshFilter meshFilter in meshFilters) {
			if(meshFilter.renderer.sharedMaterial == material) {
		
				validMeshFilters.Add(meshFilter);
			}
		}
		MeshInfor[] infors = new MeshInfor[validMeshFilters.Count];
		SkinnedMeshRenderer renderer = target.AddComponent<SkinnedMeshRenderer>();
		renderer.sharedMaterial = material;
		renderer.skinNormals = false;
	  renderer.quality = SkinQuality.Bone1; 
	  //I do not know why it always damaged when the monster stands too far
		//set this can fix that problem, but will decrease performance.
		//just like it render all model in the scene, not in the camera
		renderer.updateWhenOffscreen = true;
	
	  
		// Bone i is the transform of validMeshFilters[i], matching boneIndex0 = i in the weights,
		// so a cached mesh needs the same part order.
		Transform[] bones = new Transform[validMeshFilters.Count];				
	  
		int vertexOffset = 0;
		int trianglesCount = 0;
	
		for(int i = 0; i < validMeshFilters.Count; i++) {
		  MeshFilter meshFilter = validMeshFilters[i];
		  Renderer meshRender = validMeshFilters[i].renderer;
			if(meshRender != null
			   && meshRender.enabled
			   && meshFilter.sharedMesh != null) {
				MeshInfor infor;
				
				infor.mesh = meshFilter.sharedMesh;
				infor.trans = meshFilter.transform;
				//hold vertices' offset for the index of the triangles;
				infor.vertexOffset = vertexOffset;
				//next mesh;
				vertexOffset += infor.mesh.vertexCount;
				// Running offsets: parts with 24 and 8 vertices get offsets 0 and 24 and a total
				// of 32.
				trianglesCount+= infor.mesh.triangles.Length;
				infors[i] = infor;
				
		  
				//record bones;
				bones[i] = validMeshFilters[i].transform;
				if(meshFilter.GetComponent<GameObj>()) {
					meshFilter.GetComponent<GameObj>().boneIndex = i;
				}
				// The source renderer is hidden so only the skinned copy draws.
				meshRender.enabled = false;
			}
		}
		
		// otherwise skinned mesh renderer not working, we just need the world coordinate
		if(!combineMesh) {
			
			// Unity's bool test is false for null or destroyed meshes, so a cached mesh skips this
			// block.
			combineMesh = new Mesh();
			Vector3[] vertices = new Vector3[vertexOffset];
			Vector3[] normals = new Vector3[vertexOffset];
			Vector4[] tangents = new Vector4[vertexOffset];
			Vector2[] uvs0 = new Vector2[vertexOffset];
			Vector2[] uvs1 = new Vector2[vertexOffset];
			int[] triangles = new int[trianglesCount];
			Matrix4x4[] bindPoses = new Matrix4x4[infors.Length];
			BoneWeight[] boneWeights = new BoneWeight[vertexOffset];
			int trianglesOffset = 0;
			for(int i = 0; i < infors.Length; i++) {
			  Mesh mesh = infors[i].mesh;
				// A part whose renderer was off or that had no mesh has no slot filled and adds nothing.
				if(mesh == null) continue;
				mesh.vertices.CopyTo(vertices, infors[i].vertexOffset);
				mesh.normals.CopyTo(normals, infors[i].vertexOffset);
				mesh.tangents.CopyTo(tangents, infors[i].vertexOffset);
				mesh.uv.CopyTo(uvs0, infors[i].vertexOffset);
				mesh.uv1.CopyTo(uvs1, infors[i].vertexOffset);
				
				int[] slice = mesh.triangles;
				for(int j = 0; j < slice.Length; j++) {
					// Indices are shifted into the combined array: index 3 of a part at offset 24
					// becomes 27.
					triangles[j+trianglesOffset] = slice[j] + infors[i].vertexOffset;
				}
				
				//record offset
				trianglesOffset += slice.Length;
				// With identity bind poses, each part's local vertices are placed by its bone's
				// current transform.
				bindPoses[i] = Matrix4x4.identity;
				
				BoneWeight weight = new BoneWeight();
				weight.boneIndex0 = i;
				// Every vertex of part i follows bone i alone with full weight, matching
				// SkinQuality.Bone1.
				weight.weight0 = 1.0f;			
				for(int j = 0, len = mesh.vertexCount; j < len; j++) {
					boneWeights[j+infors[i].vertexOffset] = weight;
				}
			}
			//assign all
			combineMesh.vertices = vertices;
			combineMesh.normals = normals;
			combineMesh.tangents = tangents;
			combineMesh.uv = uvs0;
		  	combineMesh.uv1 = uvs1;
			combineMesh.triangles = triangles;
			combineMesh.boneWeights = boneWeights;
			combineMesh.bindposes = bindPoses;
			combineMesh.RecalculateBounds();
		}
		 renderer.sharedMesh = combineMesh;
		 renderer.bones = bones;		
	}
}
