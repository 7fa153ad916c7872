/*
 * Shows a scrolling chat history and an input line. The Talk button opens the input, Enter sends
 * the text by RPC to every peer, and each peer's handler formats the line and appends it through
 * AddMessage. The history is capped at maxLine entries, and the oldest entry is dropped first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Chat : MonoBehaviour {
	public GUISkin skin;
	public GUISkin historySkin;
	
	public Rect[] rects = new Rect[3];

	private Vector2 scrollPosition = Vector2.zero;
	
	/// <summary>
	/// This is true while the input field is open. Update sets it and Enter in OnGUI clears it.
	/// </summary>
	private bool boolInput = false;
	
	private string text;
	
	private int maxLine = 30;
	
	public struct Entry{
	    public string text;
	    public Color color;
	}
	
	private List<Entry> entries = new List<Entry>();
	
	void Start () {
		rects[0] = new Rect(517, 729, 500, 30);
		rects[1] = new Rect(2, 120, 665, 744);
		rects[2] = new Rect(0, 21, 665, 100);
	}
		
	void OnGUI () {
		GUIHelper.SetMatrix(skin);
		if(boolInput){
			GUI.FocusControl("Chat input field");
			GUI.SetNextControlName("Chat input field");
            string newStr =  GUI.TextField(rects[0], text);
			// An edit that would make the text 30 characters long is rejected, so the stored text
			// stays at most 29 characters.
			if(newStr.Length < 30){
				text = newStr;
			}
			if(Event.current.type == EventType.KeyDown && Event.current.character == '\n'){
				if (text.Length > 0){
					// RPCMode.All also runs the handler locally, so the sender sees its own line.
					networkView.RPC("RPCApplyGlobalChatText", RPCMode.All, text, ScoreUI.PlayerInfor.myIndex);
				}
                text = string.Empty;
                boolInput = false;
            }
        }
            scrollPosition = GUI.BeginScrollView(rects[1], scrollPosition, new Rect(0, 0, 1, entries.Count * rects[2].yMin));
            GUI.skin = historySkin;
            for (int i = 0; i < entries.Count; i++) {
                GUI.contentColor = entries[i].color;
                // Rows are offset by maxLine minus the entry count, so new messages sit at the
                // bottom. With 3 entries and a row step of 21, the first row lands at 21 * 27 =
                // 567.
                GUI.TextField(new Rect(rects[2].xMin, rects[2].yMin * (maxLine - entries.Count + i), rects[2].width, rects[2].height), entries[i].text);
            }
		if ( ! boolInput ){
                GUIUtility.keyboardControl = 0;
            }
            GUI.EndScrollView();
	}
	
	void Update () {
	    if (!boolInput && Input.GetButton ("Talk")) {
			this.text = string.Empty;
			boolInput = true;
		}
	}
	
	public void AddMessage(string str, Color color){
		Entry newEntry;
		newEntry.color = color;
		newEntry.text = str;
		
		entries.Add(newEntry);
		//记录条数
        if( entries.Count > maxLine ) {
             entries.RemoveAt(0);
        }		
	}
	
	[RPC]
	void RPCApplyGlobalChatText(string str, int sender) {
		ScoreUI.PlayerInfor info = GetComponent<ScoreUI>().GetPlayer(sender);
		if(info.team == Team.Red){
			AddMessage(info.name + ":" + str, new Color(0.5f, 0.5f, 1));
		}else{
			AddMessage(info.name + ":" + str, new Color(1, 0.5f, 0.5f));
		}
	}

	[RPC]
	void RPCApplyGlobalMessage (string str) {
		AddMessage(str, Color.white);
    }	
}
