/*
 * Shows a modal-style message box that exists only while the component is enabled. Show fills the
 * text and enables it, and Close or Return disables it again.
 */
using UnityEngine;

public class MessageDlg : MonoBehaviour {

	private string title;
	private string content;
	
	public GUISkin skin;
	
	private Rect menuRect=new Rect(200,150,500,300);
	
	public void Show(string title,string content)
	{
		enabled=true;
		this.title=title;
		this.content=content;
	}
	
	void OnGUI()
	{
		GUIHelper.SetMatrix(skin);
		
		GUI.Box(menuRect,title);
		GUI.Label(new Rect(menuRect.x+10,menuRect.y+20,480,200),content);
		
		if(GUI.Button(new Rect(menuRect.x+200,menuRect.y+240,100,50),Lang.S(Lang.V.Close)))
		{
			enabled=false;
		}
		
		if(Input.GetKeyDown(KeyCode.Return))
		{
			enabled=false;
		}
	}
}
