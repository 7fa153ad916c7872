using UnityEngine;
using System;
using System.IO;
using System.Collections;
using System.Globalization;
// libs load obj
//
// This script reads vertex, uv, normal and face data from a text based Wavefront obj file and outputs a mesh from it.
//More info: Files with the extension ".obj" are saved by a program called "Wavefront". 
// Obj files save information about the points and texture and color

public class objReaderCSharpV4 : ScriptableObject {
	Material _myMaterial = new Material(Shader.Find("Diffuse"));	
	ArrayList _vertexArrayList = new ArrayList();
	ArrayList _normalArrayList = new ArrayList();
	ArrayList _uvArrayList = new ArrayList();
	ArrayList _facesVertNormUV = new ArrayList();
	
	public string _textFieldString;
	public string _textureLink;
	public string _meshName ;
		
	Mesh _myMesh;		
	Vector3[] _vertexArray;
	Vector3[] _normalArray;		
	Vector2[] _uvArray;		
	int[] _triangleArray;
	
	
	static objReaderCSharpV4 pInstance = null; 
	
	public static objReaderCSharpV4 Instance ()
	{
		if (pInstance == null) // only allow one instance of it
		{
			pInstance = new objReaderCSharpV4 ();
		}
		return pInstance;
	}
 
	
	void initArrayLists () {
		_uvArrayList = new ArrayList();
		_normalArrayList = new ArrayList();
		_vertexArrayList = new ArrayList ();
		_facesVertNormUV = new ArrayList ();
	}
		
	public IEnumerator SomeFunction( string gameObjectName)
	{
		GameObject obj_gameobject = GameObject.Find (gameObjectName);
		// allow multiple meshesto be made from different objs
		initArrayLists ();
		_myMesh= new Mesh();
		_myMesh.name = _meshName;
		WWW www3d = new WWW (_textFieldString);
			yield return www3d;
		
		string s = www3d.text;
		s = s.Replace ("  "," ");
		s = s.Replace ("  "," ");
		LoadFile (s);
			
		_myMesh.vertices = _vertexArray;
		_myMesh.triangles = _triangleArray;
		if (_uvArrayList.Count > 0) {
			_myMesh.uv = _uvArray;
		} // <<<READ THIS - !!if obj doesnt have one it wont work!!>>>
		if (_normalArrayList.Count > 0) {
			_myMesh.normals = _normalArray;
		} // if normals in obj then its generated here - see lightmaps for reason
		else {
			_myMesh.RecalculateNormals ();
		} // <<<READ THIS - if you recalc normals it looks rubbish>>>
		_myMesh.RecalculateBounds();// <<<READ THIS - !!!very important!!!>>>
		
		// -------------------------------
		//2. Add these mesh values to a Game Object
		// -------------------------------
		if ((MeshFilter)obj_gameobject.GetComponent ("MeshFilter") == null)// ready to add object info to gameobjerct
		{			
			obj_gameobject.AddComponent ("MeshFilter");// add MeshFilter component						
		}
		MeshFilter temp = (MeshFilter)obj_gameobject.GetComponent ("MeshFilter"); // get MeshFilter component so that we can add the mesh
		temp.mesh = _myMesh;// add mesh to the MeshFilter component
		
		
		// -------------------------------
		//3. Add render for the mesh
		// -------------------------------
		if ((MeshRenderer)obj_gameobject.GetComponent ("MeshRenderer") == null)// check to see if we have rendered already
		{			
			obj_gameobject.AddComponent ("MeshRenderer");// put a renderer on our object so that we can see it
		}
		// -------------------------------
		//4. Add texture to the mesh
		// -------------------------------
		if ((_uvArrayList.Count > 0) && (_textureLink != string.Empty)) {		
			WWW wwwtx= new WWW (_textureLink);
				yield return wwwtx;
				_myMaterial.mainTexture = wwwtx.texture;
		}

		MeshRenderer temp2 = (MeshRenderer)obj_gameobject.GetComponent ("MeshRenderer");// get the property of the renderer component
		if ((_uvArrayList.Count > 0) && (_textureLink != string.Empty)) {
			temp2.material = _myMaterial;// add material to this mesh
			_myMaterial.shader = Shader.Find ("Diffuse");
		}
		yield return new WaitForFixedUpdate();
		
	}			
	
		//init
	public Mesh ReadFile(string fileName)
	{
		// allow multiple meshesto be made from different objs
		initArrayLists ();
		_myMesh= new Mesh();
		_myMesh.name = _meshName;
		
		FileStream fs = new FileStream (fileName, FileMode.Open, FileAccess.Read);
		byte[] arr = new byte[fs.Length];
		fs.Read (arr, 0, (int)fs.Length);
		string s = System.Text.Encoding.Default.GetString (arr);
		fs.Close ();
		s = s.Replace ("  "," ");
		s = s.Replace ("  "," ");
		LoadFile (s);
			
		_myMesh.vertices = _vertexArray;
		_myMesh.triangles = _triangleArray;
		if (_uvArrayList.Count > 0) {
			_myMesh.uv = _uvArray;
		} // <<<READ THIS - !!if obj doesnt have one it wont work!!>>>
		if (_normalArrayList.Count > 0) {
			_myMesh.normals = _normalArray;
		} // if normals in obj then its generated here - see lightmaps for reason
		else {
			_myMesh.RecalculateNormals ();
		} // <<<READ THIS - if you recalc normals it looks rubbish>>>
		_myMesh.RecalculateBounds();// <<<READ THIS - !!!very important!!!>>>
		
		return _myMesh;
	}
	 
		
	public void LoadFile (string s) // get all 4 elements and rebuild the vertex and triangle list
		{
			// vert , uv , norm 
			string[] lines = s.Split("\n"[0]);
			foreach(string line in lines)
			{
				ReadLine(line);	
			}
			ArrayList uniqueVert = new ArrayList();
			for (int i = 0; i < _facesVertNormUV.Count; i++) {
				if (_facesVertNormUV[i]!= null) {
					PlacesByIndex PBI = new PlacesByIndex (i);
					PBI._places.Add(i);
					for (int j = 0; j < _facesVertNormUV.Count; j++) {
						if ((_facesVertNormUV[j]!=null)&&(i!=j)) {// make sure that this in is not the one you are checking against
							// check to see if the vertex is already there, then just add the place to its list
							Vector3 temp1 = (Vector3)_facesVertNormUV[i];
							Vector3 temp2 = (Vector3)_facesVertNormUV[j];
							if ((temp1.x == temp2.x)&&(temp1.y==temp2.y)) {// just check the vert and UV indecies
								PBI._places.Add(j);		//register the unique place in the array list
								_facesVertNormUV[j] = null;// clear the entry so that we do not need to process it further
							}
							
							
						}
					}
					uniqueVert.Add(PBI);
				}
			}
			// now create the vertex list from the unique vertex list
			_vertexArray = new Vector3[uniqueVert.Count];
			_uvArray = new Vector2[uniqueVert.Count];
			_normalArray = new Vector3[uniqueVert.Count];
			_triangleArray = new int[_facesVertNormUV.Count];
			int bb =0;
			foreach (PlacesByIndex aPBI in uniqueVert) {
				foreach (int place in aPBI._places)	{
					_triangleArray[place] = bb;
				}
				Vector3 indecies = (Vector3)_facesVertNormUV[aPBI._index];
				_vertexArray[bb] = (Vector3)_vertexArrayList[(int)indecies.x-1];
				if (_uvArrayList.Count > 0) {
					Vector3 tem = (Vector3)_uvArrayList[(int)indecies.y-1];
					_uvArray[bb] = new Vector2(tem.x,tem.y);
				}
				if (_normalArrayList.Count > 0) {
					_normalArray[bb] = (Vector3)_normalArrayList[(int)indecies.z-1];
				}
				bb++;
			}
				
		}
	
	
	
	
	internal class PlacesByIndex {
		public int _index;
		public ArrayList _places = new ArrayList();
		public PlacesByIndex (int index)
		{
			_index = index;
		}
		
	}
	
	public void ReadLine(string s)//    as the name suggest read the line from the obj and see if its a data marker.
	{
		char[] c = {' ', '\n', '\t' ,'\r'};
		s = s.TrimEnd(c);
		string[]splitArray = s.Split(c, StringSplitOptions.RemoveEmptyEntries);
		if (splitArray.Length == 0)
		{
			return;
		}
		
		if (splitArray[0] == "v")
		{
			_vertexArrayList.Add(new Vector3(Convert.ToSingle(splitArray[1],CultureInfo.InvariantCulture.NumberFormat),
				Convert.ToSingle(splitArray[2],CultureInfo.InvariantCulture.NumberFormat),
				Convert.ToSingle(splitArray[3],CultureInfo.InvariantCulture.NumberFormat))* 0.01F);
		}
		
		if (splitArray[0] == "vn")
		{
			_normalArrayList.Add(new Vector3(Convert.ToSingle(splitArray[1],CultureInfo.InvariantCulture.NumberFormat),
				Convert.ToSingle(splitArray[2],CultureInfo.InvariantCulture.NumberFormat),
				Convert.ToSingle(splitArray[3],CultureInfo.InvariantCulture.NumberFormat)));
		}
		
		if (splitArray[0] == "vt")
		{
			_uvArrayList.Add(new Vector3(Convert.ToSingle(splitArray[1],CultureInfo.InvariantCulture.NumberFormat),
										   Convert.ToSingle(splitArray[2],CultureInfo.InvariantCulture.NumberFormat)));
		
		}
		if (splitArray[0] == "f")
		{
			ArrayList newVerts = new ArrayList();
			ArrayList trueSortedVerts = new ArrayList();
			for (int i = 1; i < splitArray.Length; i ++) {
				Vector3 face = new Vector3(0,0);
				string[]splitEntry = splitArray[i].Split("/"[0]);
				
					
				face.x = Convert.ToInt32(splitEntry[0],CultureInfo.InvariantCulture.NumberFormat);
				if (splitEntry.Length > 1) {
					if (splitEntry[1] != string.Empty) {
						face.y =Convert.ToInt32(splitEntry[1],CultureInfo.InvariantCulture.NumberFormat);
					}
					if (splitEntry.Length > 2) {					
						if (splitEntry[2] != string.Empty) {
							face.z = Convert.ToInt32(splitEntry[2],CultureInfo.InvariantCulture.NumberFormat);
						}
					}
				}
	
				newVerts.Add(face);
			}
			
			for (int i = 1; i < newVerts.Count-1; i++) {
				trueSortedVerts.Add(newVerts[0]);
				trueSortedVerts.Add(newVerts[i]);
				trueSortedVerts.Add(newVerts[i+1]);
			}
		
			foreach(Vector3 vert in trueSortedVerts)
			{
				_facesVertNormUV.Add(vert);
			}
		}
		
	}
}
