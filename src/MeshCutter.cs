/*
 * Splits a mesh object in two along a plane given in world space. Cut moves the plane into the
 * object's local space, sorts every vertex to one side and copies whole triangles to their side.
 * Each triangle that straddles the plane goes to DividTriangle and Fill, which add the
 * intersection points and a fan cap around one centre vertex per side. All working lists are
 * static fields that Cut rebuilds at its start and shares with the other two methods, so they only
 * hold meaningful data during a Cut. The object keeps one half, and a new GameObject gets the
 * other.
 */
using UnityEngine;
using System.Collections.Generic;

public class MeshCutter : ScriptableObject 
{
	// Divide 
	static Plane plane;
	
	/// <summary>
	/// Vertex Infor,Record the side of plane the vertex in .
	/// (true = left,false = right).
	/// </summary>
	public struct VertexInfor
	{
		public bool firstSide;
		/// <summary>
		/// Position of this vertex in its side's list; it starts at 1 because slot 0 of each list
		/// holds the cap centre.
		/// </summary>
		public int index;
	}
	
	//save the vertexs' info 
	static VertexInfor[] infors;
	
	//all vertexs in model
	static Vector3[] vertexs;
	
	//save the vertex if in left side of the plane or on plane
	static List<Vector3> vertexs1;
	
	//save the vertex if in right side of the plane .
	static List<Vector3> vertexs2;
	
	//vertexs normals, update with model
	static List<Vector3> normal1; 
	static List<Vector3> normal2;

	//uvs
	static List<Vector2> uv1;
	static List<Vector2> uv2;
	
	// triangles
	static List<int> triangles1;
	/// <summary>
	/// Triangle indices into vertexs1 or vertexs2, three per triangle, not into the source mesh.
	/// </summary>
	static List<int> triangles2;
	
	//all normals and uvs
	static Vector3[] normals;
	static Vector2[] uvs;
	/// <summary>
	/// Sum of all intersection points while triangles are divided, then averaged into the cap
	/// centre.
	/// </summary>
	static Vector3 midVertex;
    public static bool Cut(GameObject obj, Vector3 normal, Vector3 inPos, out GameObject part)
    {
        // Check Point Pos in Local Space of the model which will be divide
        Transform trans = obj.transform;
        // MultiplyVector ignores translation, so the normal is only rotated and scaled, while
        // MultiplyPoint3x4 moves the point as a position.
        normal = trans.worldToLocalMatrix.MultiplyVector(normal);
        inPos = trans.worldToLocalMatrix.MultiplyPoint3x4(inPos);
        plane = new Plane(normal, inPos);
        // init part
        Mesh srcMesh = obj.GetComponent<MeshFilter>().mesh; // will be divide
        Mesh sliceMesh = new Mesh();                        // new divide part
        Mesh sliceMesh2 = new Mesh();                       // new divide part

        vertexs = srcMesh.vertices;
        vertexs1 = new List<Vector3>();
        vertexs2 = new List<Vector3>();
        normal1 = new List<Vector3>();
        normal2 = new List<Vector3>();
        uv1 = new List<Vector2>();
        uv2 = new List<Vector2>();
        infors = new VertexInfor[vertexs.Length];
        normals = srcMesh.normals;
        uvs = srcMesh.uv;
        midVertex = Vector3.zero;
        //one mid Vertex on each side, placed after all triangles are divided
        vertexs1.Add(midVertex);
        // Slot 0 is the cap centre: its normal faces along the plane normal on the first side and
        // against it on the other, and its position is written after the triangle loop.
        normal1.Add(plane.normal);
        uv1.Add(Vector2.zero);
        vertexs2.Add(midVertex);
        normal2.Add(-plane.normal);
        uv2.Add(Vector2.zero);

        // check all vertexs in model find out which side of plane they are in
        for (int i = 0; i < vertexs.Length; i++)
        {
            // if the vertex in left side
            if (plane.GetSide(vertexs[i]))
            {
                // Plane.GetSide is true only for points strictly on the side the normal points to,
                // so a vertex lying exactly on the plane goes to the second list.
                infors[i].firstSide = true;   // vertex in left side

                infors[i].index = vertexs1.Count; // the vertex index in left list
                vertexs1.Add(vertexs[i]); // add vertex in to left list

                //add  vertex normal and uv into left list
                normal1.Add(normals[i]);
                uv1.Add(uvs[i]);
            }
            else
            {
                infors[i].firstSide = false;
                infors[i].index = vertexs2.Count; // the vertex index in right list
                vertexs2.Add(vertexs[i]);// add vertex in to right list

                //add vertex normal and uv into right list
                normal2.Add(normals[i]);
                uv2.Add(uvs[i]);
            }
        }

        // if noting changed don't need calculate
        if (vertexs1.Count <= 1 || vertexs2.Count <= 1)
        {
            // A count of 1 means a list holds only the cap slot, so every vertex is on one side;
            // part is null and the mesh is left unchanged.
            Debug.Log("cutfail");
            part = null;
            return false;
        }
        
        // update the mesh triangles
        int[] triangles = srcMesh.triangles;
        triangles1 = new List<int>();
        triangles2 = new List<int>();

        int midCount = 0; //how many triangles are intersect with plane

        // Walks the source triangles three indices at a time and remaps each vertex through infors
        // to its index in its side list.
        for (int i = 0; i < triangles.Length / 3; i++)
        {
            VertexInfor info0 = infors[triangles[i * 3 + 0]];
            VertexInfor info1 = infors[triangles[i * 3 + 1]];
            VertexInfor info2 = infors[triangles[i * 3 + 2]];

            // if all vertexs in left side
            if (info0.firstSide && info1.firstSide && info2.firstSide)
            {
                triangles1.Add(info0.index);
                triangles1.Add(info1.index);
                triangles1.Add(info2.index);
                //triangle v0, v1, v2

                continue;
            }
            // if all vertexs in right side
            if (!info0.firstSide && !info1.firstSide && !info2.firstSide)
            {
                triangles2.Add(info0.index);
                triangles2.Add(info1.index);
                triangles2.Add(info2.index);
                //triangle v0', v1', v2'
                continue;
            }
            // the triangle is intersect with plane
            if (info0.firstSide == info1.firstSide)
            {
                //triangle v2, v0, v1
                DividTriangle(triangles[i * 3 + 2], triangles[i * 3 + 0], triangles[i * 3 + 1]);
            }
            else
                if (info0.firstSide == info2.firstSide)
                {
                    //triangle v1, v2, v0
                    DividTriangle(triangles[i * 3 + 1], triangles[i * 3 + 2], triangles[i * 3 + 0]);
                }
                else
                {
                    //triangle v0, v1, v2
                    DividTriangle(triangles[i * 3 + 0], triangles[i * 3 + 1], triangles[i * 3 + 2]);
                }

            // Mixed triangles were rotated so the vertex alone on its side is passed first, which
            // keeps the winding order; for example, if v0 and v1 share a side, v2 is alone and the
            // call is (v2, v0, v1).
            midCount++;
        }

        // Each divided triangle added two points to midVertex, so dividing by twice the count
        // gives their mean; for example, 4 cut triangles sum 8 points, which are divided by 8.
        // Where no triangle crosses the plane there is no cap, and the centre stays at zero.
        if (midCount > 0)
            midVertex /= (midCount * 2); //when cutting a surface midVertex will add twice 

        //update intersect with the plane 
        vertexs1[0] = vertexs2[0] = midVertex;
        
        // caculate the new Mesh
        sliceMesh.vertices = vertexs1.ToArray();
        sliceMesh2.vertices = vertexs2.ToArray();
        sliceMesh.normals = normal1.ToArray();
        sliceMesh2.normals = normal2.ToArray();
        sliceMesh.uv = uv1.ToArray();
        sliceMesh2.uv = uv2.ToArray();
        sliceMesh.triangles = triangles1.ToArray();
        sliceMesh2.triangles = triangles2.ToArray();
        //build the new model
        part = new GameObject(obj.name + "_cut");
        // obj.renderer.material is the object's own material instance, which part now uses too.
        part.AddComponent<MeshRenderer>().material = obj.renderer.material;
        BodyObj scriptObj = part.AddComponent<BodyObj>();
        scriptObj.objtype = GameObjType.Body;
        Transform partTrans = part.transform;
        partTrans.position = trans.position;
        partTrans.rotation = trans.rotation;
        partTrans.localScale = trans.lossyScale;

        // The side of the object's own position, the origin of the local space the plane is in,
        // picks which half stays on obj; part always receives the other.
        if (!plane.GetSide(Vector3.zero))
        {
            obj.GetComponent<MeshFilter>().mesh = sliceMesh;
            part.AddComponent<MeshFilter>().mesh = sliceMesh2;

        }
        else
        {
            obj.GetComponent<MeshFilter>().mesh = sliceMesh2;
            part.AddComponent<MeshFilter>().mesh = sliceMesh;
        }
		return true;
    }//end Cut
	
    // triangles dividing
    static void DividTriangle(int a, int b, int c)
    {
        // find out the triangles' mid point which interacted with plane
        float distance = 0; 
        // a is the lone vertex. Rays from a toward b and toward c meet the plane on those edges,
        // and Raycast writes the distance along each unit direction.
        Vector3 dir = (vertexs[b] - vertexs[a]).normalized;
        Ray ray = new Ray(vertexs[a], dir);
        plane.Raycast(ray, out distance);
        Vector3 intersect0 = vertexs[a] + dir * distance;

        float distance2 = 0;
        dir = (vertexs[c] - vertexs[a]).normalized;
        ray = new Ray(vertexs[a], dir);
        plane.Raycast(ray, out distance2);
        Vector3 intersect1 = vertexs[a] + dir * distance2;

        // Fill always gets a's side lists first, so the same code works whichever side a is on.
        if (infors[a].firstSide)
        {
            // a in left side
            Fill(a, b, c, intersect0, intersect1, triangles1, vertexs1, normal1, uv1, triangles2, vertexs2, normal2, uv2);
        }
        else
        {
            // a in right side
            Fill(a, b, c, intersect0, intersect1, triangles2, vertexs2, normal2, uv2, triangles1, vertexs1, normal1, uv1);
        }

        // Both points feed the cap centre average computed in Cut.
        midVertex += intersect0 + intersect1;
    }//end DividTriangle

    /// <summary>
    /// Adds triangles for one cut triangle. On a's side it adds (a, intersect0, intersect1) plus a
    /// cap triangle to slot 0. On the other side it splits the quad b, c, intersect1, intersect0 in
    /// two and adds its cap. The parameters shadow the static lists, so here the names ending in 1
    /// mean a's side.
    /// </summary>
    static void Fill(int a, int b, int c, Vector3 intersect0, Vector3 intersect1, 
                List<int> triangles1, List<Vector3> vertexs1, List<Vector3> normal1, List<Vector2> uv1,
                List<int> triangles2, List<Vector3> vertexs2, List<Vector3> normal2, List<Vector2> uv2)
    {
        // add the triangle intersect with left vertex
        // triangles save the vertex index int vertexs;
        triangles1.Add(infors[a].index);

        //set the first point
        int index = vertexs1.Count; // current index in the vertexs1
        triangles1.Add(index);
        // add intersect0 in left side vertexs1
        vertexs1.Add(intersect0);
        // the mid point need right vertex normal and uv
        // mid normal and uv
        normal1.Add(Vector3.Lerp(normals[a], normals[b], 0.5f));
        // New points take the plain average of the edge's end normals and uvs, not values at the
        // exact crossing.
        uv1.Add(Vector2.Lerp(uvs[a], uvs[b], 0.5f));

        //set the second point
        index = vertexs1.Count;
        triangles1.Add(index);

        // add intersect1 in left vertexs1
        vertexs1.Add(intersect1);
        // the mid point need right vertex normal and uv
        normal1.Add(Vector3.Lerp(normals[a], normals[c], 0.5f));
        uv1.Add(Vector2.Lerp(uvs[a], uvs[c], 0.5f));

        // add the triangle 
        triangles1.Add(0);
        // The cap triangle (0, intersect1, intersect0) closes a's side toward the centre vertex.
        triangles1.Add(index);
        triangles1.Add(index - 1);

        //------------------------------
        // add the triangle intersect with right plane 
        // since the side of plane is different to normal, need change triangle vertex order.

        triangles2.Add(infors[b].index);

        // On this side intersect1 gets index n and intersect0 gets n+1, the reverse of a's side.
        index = vertexs2.Count;
        triangles2.Add(index);

        // add intersect1 in the right vertexs2
        vertexs2.Add(intersect1);

        // the mid point need left vertex normal and uv
        normal2.Add(Vector3.Lerp(normals[a], normals[c], 0.5f));
        uv2.Add(Vector2.Lerp(uvs[a], uvs[c], 0.5f));


        //set the second point
        index = vertexs2.Count;
        triangles2.Add(index);

        // add intersect0 in right vertexs2
        vertexs2.Add(intersect0);
        // the mid point need right vertex normal and uv
        normal2.Add(Vector3.Lerp(normals[a], normals[b], 0.5f));
        uv2.Add(Vector2.Lerp(uvs[a], uvs[b], 0.5f));


        // add the triangle 
        triangles2.Add(infors[c].index);
        triangles2.Add(index - 1);
        triangles2.Add(infors[b].index);
        triangles2.Add(0);
        triangles2.Add(index);
        triangles2.Add(index - 1);
    }
    
}//end class MeshCutter
