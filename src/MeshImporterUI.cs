/*
 * Packs a folder of textures and OBJ meshes into one BECode file. The user picks a directory
 * through FileDlg. OnSelectFolder collects .png files from it and .obj files from its "mesh"
 * subfolder, matching extensions without regard to case. It stores each PNG's raw bytes under a
 * "texs" node and each mesh, read and serialized by SaveMesh, under a "mesh" node. The result is
 * written to MeshSuit/<folder name>.besharp.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;
using BECodeLib;

public class MeshImporterUI : MonoBehaviour {
	public List<GameObject> physicObjs;
	 
	// Use this for initialization
	void Start () {
		// The call only makes sure the CrossScene instance exists.
		CrossScene.Instance();
	}

	void OnGUI()
	{
		GUIHelper.SetMatrix();
		GUI.Box(new Rect(10,200,500,160),"MeshImporter");

		if(GUI.Button(new Rect(30,220,150,20),"Import Directory"))
		{
			FileDlg dlg=GetComponent<FileDlg>();
			dlg.cbOnOK=OnSelectFolder;
			GetComponent<FileDlg>().SetPath(".", false);
		}
		GUIHelper.ShowToolTip();
	}

	void OnSelectFolder(string path, string filename,string word)
	{		
		// The chosen folder arrives in filename. An empty value means nothing was picked.
		if(filename.Length<=0)
			return;
		
		DirectoryInfo directory=new DirectoryInfo(filename);
		FileInfo[] files = directory.GetFiles();		
		List<FileInfo> texs=new List<FileInfo>();
        foreach (FileInfo fi in files)
        {
            if (fi.Extension.ToLower() == ".png")
            {
                texs.Add(fi);
                Debug.Log("find texure:" + fi.Name);
            }
        }

		DirectoryInfo meshdir=new DirectoryInfo(filename+"/mesh");
		files=meshdir.GetFiles();		
		List< FileInfo> objs=new List<FileInfo>();
		foreach(FileInfo fi in files)
		{
			if (fi.Extension.ToLower() == ".obj")
			{
				Debug.Log("find obj:"+fi.Name);
				objs.Add(fi);
			}
		}

		BECode be = new BECode();
		be.AddNode("root", "meshsuit");
		be.AddNode("texs",string.Empty);		
		// Moves focus into the node just added, so the next AddNode calls create its children.
		// ToParent("root") then returns focus for the next section.
		be.GetLastSon();
		foreach (FileInfo fi in texs)
		{
	        FileStream fileStream = new FileStream(fi.FullName, FileMode.Open, FileAccess.Read);
	        byte[] mToData = new byte[fileStream.Length];
	        fileStream.Read(mToData, 0, (int)fileStream.Length);
	        fileStream.Close();
			string filenamenoExt=Path.GetFileNameWithoutExtension(fi.Name);
			// Each key is the file name without extension, so "a.png" and "a.PNG" in the same
			// folder would get the same key.
			be.AddNode(filenamenoExt,mToData);
		}
		be.ToParent("root");
		be.AddNode("mesh",string.Empty);
		be.GetLastSon();
		foreach(FileInfo fi in objs)
		{
			string meshname=Path.GetFileNameWithoutExtension(fi.Name);
			Debug.Log("mainName="+meshname);
			SaveMesh(meshname,fi.FullName,be);
		}
		be.ToParent("root");
		be.Save(Application.dataPath+"/../MeshSuit/"+directory.Name+".besharp",false);
	}


	/// <summary>
	/// Reads the OBJ into a Mesh, serializes it to bytes and stores them under name at the current
	/// focus node.
	/// </summary>
	public void SaveMesh(string name,string filename,BECode be)
	{
		Mesh mesh = objReaderCSharpV4.Instance().ReadFile(filename);
		
		byte[] mData =MeshSerialize2.WriteMesh(mesh,true);
		be.AddNode(name,mData);
	}
}
