/*
 * Shows a draggable file browser for one directory. SetPath lists the subfolders and, when files
 * are wanted, the files after them. The window lets the user pick an entry, open folders, go up a
 * level, delete a file or type a name. OK passes the current folder, the chosen entry's full path
 * or an empty string, and the typed text to the cbOnOK delegate, which callers assign before
 * calling SetPath.
 */
using UnityEngine;
using System.IO;
using System.Collections.Generic;

public class FileDlg : MonoBehaviour {
	
  public delegate void CBOnOK(string path, string filename, string word);
  
  public CBOnOK cbOnOK;
  
  public Rect windowRect = new Rect(224, 20, 636, 715);
  public Rect[] rects = new Rect[8];
	
  private DirectoryInfo currentPath;
  
  private bool needFile;
  
  /// <summary>
  /// Folders come first, then files. selectIndex indexes this list, and -1 means nothing is picked.
  /// </summary>
  private List<FileSystemInfo> files;
  
  public GUISkin skin;
  
  private Icons icons;
  
  private int selectIndex = -1;
  
  private Vector2 scrollPosition = Vector2.zero;
  
  private string stringToEdit = string.Empty;
        
	void Start () {
        icons = GameObject.Find("/Icons").GetComponent<Icons>();
		
		rects[0] = new Rect(161, 32, 205, 34);
		rects[1] = new Rect(484, 32, 100, 34);
		rects[2] = new Rect(20, 71, 590, 552);
		rects[3] = new Rect(0, 37, 470, 34);
		rects[4] = new Rect(480, 37, 85, 34);
		rects[5] = new Rect(21, 631, 558, 34);
		rects[6] = new Rect(49, 670, 100, 34);
		rects[7] = new Rect(454, 670, 100, 34);
	}
	
	void OnGUI () {
		GUIHelper.SetMatrix(skin);
		
        windowRect = GUI.Window (7, windowRect, WindowFunction, Lang.S(Lang.V.File_Browser));
	}
	
	/// <summary>
	/// This also enables the component, so calling it is what opens the dialog. Each call resets
	/// the selection and the typed text.
	/// </summary>
	public void SetPath(string path, bool needFile){
        stringToEdit = string.Empty;
		enabled = true;
		this.needFile = needFile;
		currentPath = new System.IO.DirectoryInfo(path);
		selectIndex = -1;
		
		FileInfo[] filesInDir = currentPath.GetFiles();
		DirectoryInfo[] dirs = currentPath.GetDirectories();
		files = new List<FileSystemInfo>();
			foreach (DirectoryInfo dir in dirs){
					files.Add(dir);
			}
		if(needFile){
			foreach (FileInfo finfo in filesInDir){
				files.Add(finfo);
			}
		}
	}
	
	void  WindowFunction (int windowID) {
		if (GUI.Button(rects[0], Lang.S(Lang.V.UpDirectory))){
			if(currentPath.Parent != null){
				SetPath(currentPath.Parent.FullName, needFile);
			}else{
				// At a root with no parent, the list is replaced by the logical drives while
				// currentPath stays unchanged.
				GetDirveList();
			}
		}
		
		//ToolTip = "Delete"
		if(selectIndex >= 0 && needFile){
			// Delete appears only when files are wanted and a file, not a folder, is selected.
			// Afterwards the folder is listed again so the indices match the disk.
			if((files[selectIndex].Attributes & FileAttributes.Directory) != FileAttributes.Directory){
				if (GUI.Button(rects[1], new GUIContent(icons.icons[(int)Icons.Index.Delete], Lang.S(Lang.V.Delete)))){
					files[selectIndex].Delete();
					SetPath(currentPath.FullName, needFile);
				}
			}
		}
		
		scrollPosition = GUI.BeginScrollView(rects[2], scrollPosition, new Rect(0, 0, 1, files.Count * rects[3].yMin));
		for (int i=0; i<files.Count; i++){
			bool isDir = ((files[i].Attributes & FileAttributes.Directory) == FileAttributes.Directory);
            string displayName = string.Empty;
            if( isDir){
                GUI.contentColor = new Color(1, 1, 0);
                displayName = files[i].Name;
            }else{
                displayName = MD5Helper.Instance().GetShortName(files[i].Name);
            }
            
            // Rows step by rects[3].yMin. With a step of 37, the row at index 3 starts at 111,
            // which matches the scroll content height of count times 37.
            Rect buttonRect = new Rect(rects[3].xMin, rects[3].yMin * i, rects[3].width, rects[3].height);
            if ( selectIndex != i){
            	if (GUI.Button(buttonRect, displayName)){
					selectIndex = i;
                    stringToEdit = displayName;
            	}
			}else{
                GUI.Box(buttonRect, displayName);
            }
			if(isDir){
				if(GUI.Button(new Rect(rects[4].xMin, rects[4].yMin * i, rects[4].width, rects[4].height), Lang.S(Lang.V.OpenDirectory))){
					SetPath(files[i].FullName, needFile);
				}
			}
			GUI.contentColor = Color.white;
		}
		GUI.EndScrollView();
		
		string newStr = GUI.TextField(rects[5], stringToEdit);
        // Typing in the name field clears the selection, so OK then uses the typed text alone.
        if(newStr != stringToEdit){
            stringToEdit = newStr;
            selectIndex = -1;
        }
		if (GUI.Button(rects[6], Lang.S(Lang.V.OK))) {
			if(selectIndex < 0){
				cbOnOK(currentPath.FullName, string.Empty, stringToEdit);
            	enabled = false;
			}else{
				// If the selected entry is the wrong kind, a folder when files are wanted or a
				// file when they are not, the dialog stays open.
				if (needFile == ((files[selectIndex].Attributes & FileAttributes.Directory) == FileAttributes.Directory)){
					return;
				}
				cbOnOK(currentPath.FullName,files[selectIndex].FullName, stringToEdit);
            	enabled = false;
			}
        }
        if(GUI.Button( rects[7],  Lang.S(Lang.V.Cancel))){
            enabled = false;
        }
        
        GUI.DragWindow();
    }
	
	void GetDirveList(){
		string[] dirves = System.IO.Directory.GetLogicalDrives();
		files = new List<FileSystemInfo>();
		selectIndex = -1;
		foreach (string item in dirves){
				DirectoryInfo dir = new DirectoryInfo(item);
				files.Add(dir);
		}
	}
}
