/*
 * Merges the meshes of child blocks into one world-space mesh per block name, then hides or
 * reshows single blocks by editing that mesh's index buffer. Combine(target) gathers eligible
 * blocks, groups them by name and builds each group's mesh, storing a group record in a static
 * table keyed by that name. SetVisible looks up that record and rewrites the block's slice of
 * indices, found through the meshIndex assigned during combining, so Combine must run before
 * SetVisible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BlockMeshCombiner : ScriptableObject
{
    /// <summary>
    /// Maps a block name to its BlockGroup; a later Combine with the same name overwrites the
    /// entry.
    /// </summary>
    static Hashtable typeHash = new Hashtable();
    public static void Combine(GameObject target)
    {
        Block[] blocks = target.GetComponentsInChildren<Block>();
        Hashtable typeIds = new Hashtable();

        foreach (Block b in blocks)
        {
            MeshFilter mf = b.GetComponent<MeshFilter>();            
            if (!mf) continue;

            
            Renderer renderer = mf.renderer;
            // Blocks that are already hidden or have no mesh stay out of the merge.
            if (renderer == null || !renderer.enabled || mf.sharedMesh == null) continue;

            if (b is LightBlock) continue;

            if (b.GetComponent<Tree>()) continue;

            // Blocks are grouped by GameObject name, so blocks with the same name share one
            // combined mesh and the material of the first one.
            if (typeIds[b.name] == null)
            {
                typeIds[b.name] = new List<Block>();
            }
            (typeIds[b.name] as List<Block>).Add(b);
        }

        foreach (DictionaryEntry pair in typeIds)
        {
            List<Block> value = pair.Value as List<Block>;
            BlockMeshCombiner.Combine(target, value, value[0].name);
        }
    }

    static void Combine(GameObject target, List<Block> blocks,string name)
    {
        BlockGroup bg = new BlockGroup();
        bg.obj = new GameObject(name);
        // The combined object goes under the target's child named Cube; if there is none, Find
        // returns null and the object sits at the scene root.
        bg.obj.transform.parent = target.transform.Find("Cube");
        bg.blocks = blocks;
        bg.visibleNum = blocks.Count;

        MeshInfor[] meshInfors = new MeshInfor[blocks.Count];

        MeshRenderer mr = bg.obj.AddComponent<MeshRenderer>();
        MeshFilter mf = bg.obj.AddComponent<MeshFilter>();
     
        int vertexCount = 0;
        int indexCount = 0;

        for (int i = 0; i < blocks.Count; ++i)
        {
            // meshIndex records the block's position so ChangeIndex can later find its slice of
            // the index buffer.
            blocks[i].meshIndex = i;
            MeshFilter blockMf = blocks[i].GetComponent<MeshFilter>();
            Renderer blockRenderer = blockMf.renderer;

            MeshInfor mi;
            mi.mesh = blockMf.sharedMesh;
            mi.trans = blockMf.transform;
            // Each block's vertices follow the previous ones: with 24 vertices per block, block 2
            // starts at 48.
            mi.vertexOffset = vertexCount;
            vertexCount += mi.mesh.vertexCount;
            indexCount += mi.mesh.triangles.Length;
            meshInfors[i] = mi;

            if (!mr.sharedMaterial)
            {
                mr.sharedMaterial = blockRenderer.sharedMaterial;
            }

            blockRenderer.enabled = false;
        }

        Mesh combinedMesh = new Mesh();
        mf.mesh = combinedMesh;
        Vector3[] vertices = new Vector3[vertexCount];
        Vector3[] normals = new Vector3[vertexCount];
        Vector4[] tans = new Vector4[vertexCount];
        Vector2[] uvs = new Vector2[vertexCount];
        Vector2[] uv2s = new Vector2[vertexCount];
        int[] indices = new int[indexCount];

        int offset = 0;
        for (int i = 0; i < meshInfors.Length; ++i)
        {
            Mesh mesh = meshInfors[i].mesh;
            Vector3[] verts = mesh.vertices;
            Vector3[] norms = mesh.normals;
            Vector4[] vtans = mesh.tangents;
            // Positions are baked into world space, while normals and tangents get rotation only.
            Matrix4x4 mat = meshInfors[i].trans.localToWorldMatrix;
            Quaternion rot = meshInfors[i].trans.rotation;

            for (int n = 0; n < verts.Length; ++n)
            {
                vertices[n + meshInfors[i].vertexOffset] = mat.MultiplyPoint3x4(verts[n]);
                normals[n + meshInfors[i].vertexOffset] = rot * norms[n];
                // Multiplying by a quaternion drops w, the tangent's handedness sign, so the next
                // line restores it.
                tans[n + meshInfors[i].vertexOffset] = rot * vtans[n];
                tans[n + meshInfors[i].vertexOffset].w = vtans[n].w;
            }

            System.Array.Copy(mesh.uv, 0, uvs, meshInfors[i].vertexOffset, mesh.uv.Length);
            System.Array.Copy(mesh.uv1, 0, uv2s, meshInfors[i].vertexOffset, mesh.uv1.Length);

            int[] inds = mesh.triangles;
            for (int n = 0; n < inds.Length; ++n)
            {
                // Indices are shifted by the block's vertex offset, so index 5 of block 2 above
                // becomes 53.
                indices[n + offset] = inds[n] + meshInfors[i].vertexOffset;
            }
            offset += inds.Length;
        }

        combinedMesh.vertices = vertices;
        combinedMesh.normals = normals;
        combinedMesh.tangents = tans;
        combinedMesh.uv = uvs;
        combinedMesh.uv1 = uv2s;
        combinedMesh.triangles = indices;
        
        
        //stoneBlock类型的隐藏块也必须changeindex 
        // The unedited index array is kept for every group, so ChangeIndex can restore a block's
        // triangles when it is shown again.
        bg.triangles = indices;
        

        typeHash[name] = bg;
    }

    public static void SetVisible(bool b,Block block)
    {
        if (!typeHash.Contains(block.name)) return;      
        BlockGroup bg = (BlockGroup)typeHash[block.name];
      
        if (!b)
        {
            bg.visibleNum--;
            ChangeIndex(bg, block, false);          
        }
        else
        {
            ChangeIndex(bg, block, true);
            bg.visibleNum++;
        }         
    }

    static void Swap<T>(ref T lhs, ref T rhs)
    {
        T temp = lhs;
        lhs = rhs;
        rhs = temp;
    }

    static void ChangeIndex(BlockGroup group, Block b, bool visible)
    {          
        Mesh mesh = group.obj.GetComponent<MeshFilter>().mesh;
        
        int[] triangles = mesh.triangles;

        // The slice width assumes every block in the group has the same index count: 3 blocks of
        // 36 indices give 108 in total, so block 1 owns entries 36 to 71.
        int tm = mesh.triangles.Length / group.blocks.Count;

        for (int i = 0; i < tm; ++i)
        {            
            if (visible)
            {
                triangles[b.meshIndex * tm + i] = group.triangles[b.meshIndex * tm + i];
            }
            else
            {                
                // Zeroing the indices collapses each triangle onto vertex 0, so it covers no area
                // and nothing is drawn.
                triangles[b.meshIndex * tm + i] = 0;                
            }
        }
        // The triangles array is a copy, so it must be assigned back for the change to take
        // effect.
        mesh.triangles = triangles;
    }

    struct MeshInfor
    {
        public Mesh mesh;
        public int vertexOffset;
        public Transform trans;
    }

    class BlockGroup
    {
        public GameObject obj;
        public List<Block> blocks;
        public int visibleNum;
        public int[] triangles;
    }
            
}
