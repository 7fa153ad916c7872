/*
 * Draws the draggable Animations window: buttons to add, delete and rename anims, and a scrolling
 * list that focuses an anim in TimeAnimUI when clicked. Renaming goes through the shared
 * RenameDlg, whose callback writes the new name onto the focused anim.
 */
using UnityEngine;


public class AnimSetUI : MonoBehaviour {
	Icons icons;
	public GUISkin skin;
	public Rect windowRect=new Rect(10,70,180,680);
	AnimSet animSet;
	TimeAnimUI timeAnimUI;
	public Rect[] rects=new Rect[5];

	void Awake(){
		if(GameObject.Find("/Icons")){
			icons=GameObject.Find("/Icons").GetComponent<Icons>();
		}
		animSet=GetComponent<AnimSet>();
		timeAnimUI=GetComponent<TimeAnimUI>();
		// Index 3 is a row template whose yMin (37) doubles as the row step.
		rects[0]=new Rect(28,34,113,34);
		rects[1]=new Rect(93,637,69,34);
		rects[2]=new Rect(10,75,166,557);
		rects[3]=new Rect(0,37,144,30);
		rects[4]=new Rect(19,637,69,34);
	}

	void OnGUI () {
		GUIHelper.SetMatrix(skin);
		windowRect=GUI.Window(3,windowRect,WindowFunction,Lang.S(Lang.V.Animations));
		GUIHelper.ShowToolTip();
	}

	void WindowFunction(int windowID){
		if(GUI.Button(rects[0],new GUIContent(icons.icons[8],Lang.S(Lang.V.Add_Animation)))){
			animSet.AddAnim("TimeAnim");
		}

		if(GUI.Button(rects[1],new GUIContent(icons.icons[(int)Icons.Index.Delete],Lang.S(Lang.V.Delete)))){
			animSet.DelAnim(timeAnimUI.focusAnim);
		}
		// The button is drawn first; the dialog opens only when an anim is focused.
		if(GUI.Button(rects[4],new GUIContent( icons.icons[3],Lang.S(Lang.V.ChangeName))) && timeAnimUI.focusAnim){
			GameObject.Find("Main Camera").GetComponent<RenameDlg>().Show(Lang.S(Lang.V.ChangeName),timeAnimUI.focusAnim.name);
			GameObject.Find("Main Camera").GetComponent<RenameDlg>().cbOnOK=OnRename;
		}
		// Content height is count times 37, so three anims give rows at 0, 37 and 74 in a 111-high
		// view.
		scrollPosition=GUI.BeginScrollView(rects[2],scrollPosition,new Rect(0,0,1,animSet.timeAnims.Count*rects[3].yMin));
		int index=0;
		foreach(TimeAnim ta in animSet.timeAnims){
			Rect rt=new Rect(rects[3].xMin,rects[3].yMin*index,rects[3].width,rects[3].height);
			// The focused anim shows as a plain box, so it cannot be reselected.
			if(timeAnimUI.focusAnim==ta){
				GUI.Box(rt,ta.name);
			}
			else if(GUI.Button(rt,ta.name))
			{
				timeAnimUI.Show(ta);
			}
			index++;
		}
		GUI.EndScrollView();

		GUI.DragWindow();
		if(new Rect(0,0,windowRect.width,windowRect.height).Contains(Event.current.mousePosition)){
			GUIHelper.tooltip=GUI.tooltip;
		}
	}

	Vector2 scrollPosition=Vector2.zero;


	public void Show()
	{
		if(timeAnimUI.focusAnim){
			timeAnimUI.Show(timeAnimUI.focusAnim);
		}
	}
	
	void OnRename(string name)
	{
		timeAnimUI.focusAnim.name=name;
	}
	
}
