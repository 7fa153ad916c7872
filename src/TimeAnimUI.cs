/*
 * Draws the animation editor window for the focused TimeAnim. It plays the animation, deletes
 * frames, toggles super, and binds a key through a KeyCodeUI callback. Its timeline shows one
 * marker per frame: clicking a marker selects that frame and poses the joints, dragging moves the
 * frame in time, and clicking the bar adds a frame. The window is hidden while no animation is
 * focused. Show sets the animation and selects its first frame.
 */
using UnityEngine;

public class TimeAnimUI : MonoBehaviour {
	public TimeAnim focusAnim;
	public AnimFrame focusFrame;
	
	MainUI mainUI;
	Icons icons;
	Rect windowRect=new Rect(288,589,500,140);
	public GUISkin frameSkin,focusFrameSkin;
	public GUISkin skin;
	public GUISkin timeBarSkin;
	/// <summary>
	/// The index of the frame marker being dragged, or -1 when none is.
	/// </summary>
	int pressFrame=-1;
	/// <summary>
	/// Layout in window coordinates: play, delete, key label, key button, timeline bar,
	/// frame-marker size and super toggle.
	/// </summary>
	public Rect[] rects=new Rect[7];

	void Awake()
	{
		if(GameObject.Find("/Icons"))
			icons=GameObject.Find("/Icons").GetComponent<Icons>();
		mainUI=GameObject.Find("/Main Camera").GetComponent<MainUI>();
		
		rects[0]=new Rect(188,92,89,34);
		rects[1]=new Rect(415,91,72,34);
		rects[2]=new Rect(12,88,72,34);
		rects[3]=new Rect(64,91,72,34);
		rects[4]=new Rect(20,62,457,17);
		rects[5]=new Rect(0,32,14,30);
		rects[6]=new Rect(288,100,147,18);
	}
	
	void OnGUI()
	{
		if(!focusAnim)
			return;
		GUIHelper.SetMatrix(skin);
		windowRect=GUI.Window(2,windowRect,WindowFunction,Lang.S(Lang.V.AnimEditor));
		GUIHelper.ShowToolTip();			
	}
	
	void WindowFunction(int windowID)
	{
		if(focusAnim)
		{
			if(GUI.Button(rects[0],new GUIContent(icons.icons[7],Lang.S(Lang.V.Play_Animation))))
			{
				focusAnim.Play();
				GetComponent<RobotMove>().ResetVelocity();
				GetComponent<RobotMember>().energy=100;
			}
			
			if(GUI.Button(rects[1],new GUIContent(icons.icons[(int)Icons.Index.Delete],Lang.S(Lang.V.Delete))))
			{
				// The first frame can never be deleted.
				if(focusFrame!=focusAnim.frames[0])
					focusAnim.Delframe(focusFrame);
			}
			
			focusAnim.boolSuper=GUI.Toggle(rects[6],focusAnim.boolSuper,new GUIContent(Lang.S(Lang.V.Super),Lang.S(Lang.V.SuperDesc)));
			
			GUI.Label(rects[2],Lang.S(Lang.V.Key));
			if(GUI.Button(rects[3],new GUIContent(focusAnim.keyCode.ToString(),Lang.S(Lang.V.button_to_Play_this_anim_in_game))))
			{
				KeyCodeUI ui=GameObject.Find("/Main Camera").GetComponent<KeyCodeUI>();
				ui.cbOnOK=OnRecordKey;
				ui.enabled=true;
			}
			
			// The marker width converted to time: with maxTimeLen 10 it is 14/457·10 ≈ 0.31. This
			// is the smallest gap allowed between frames that are next to each other.
			float delta=rects[5].width/rects[4].width*focusAnim.maxTimeLen;
			
			GUI.skin=skin;
			// Read before the MouseUp reset below, so releasing a dragged marker over the bar does
			// not also add a frame.
			bool boolNotPressFrame=pressFrame<0;
			if(Event.current.type==EventType.MouseUp)
				pressFrame=-1;
			// The check pressFrame>0 keeps the first frame from being dragged. A dragged frame
			// stays at least delta after the previous frame and delta before the next one, and
			// never goes past maxTimeLen.
			if(pressFrame>0&&Event.current.type==EventType.MouseDrag)
			{
				float t=Mathf.Min(1,(GUIHelper.GetMousePos().x-windowRect.x-(int)rects[4].xMin)/rects[4].width);
				focusAnim.frames[pressFrame].time=t*focusAnim.maxTimeLen;
				focusAnim.frames[pressFrame].time=Mathf.Max(focusAnim.frames[pressFrame-1].time+delta,focusAnim.frames[pressFrame].time);
				if(pressFrame<focusAnim.frames.Count-1)
					focusAnim.frames[pressFrame].time=Mathf.Min(focusAnim.frames[pressFrame+1].time-delta,focusAnim.frames[pressFrame].time);
			}
			
			for(int i=0;i<focusAnim.frames.Count;i++)
			{
				// Centres the marker on its time: time 5 of 10 gives 228 + 20 − 7 = 241.
				int x=(int)(focusAnim.frames[i].time/focusAnim.maxTimeLen*rects[4].width)+(int)rects[4].xMin-(int)rects[5].width/2;
				Rect rect=new Rect(x,rects[5].yMin,rects[5].width,rects[5].height);
				if(Event.current.type==EventType.MouseDown&&rect.Contains(Event.current.mousePosition))
				{
					pressFrame=i;
				}
				if(focusFrame==focusAnim.frames[i])
				{
					GUI.skin=focusFrameSkin;
				}
				else
					GUI.skin=frameSkin;
				if(GUI.Button(rect,string.Empty))
				{
					focusAnim.frames[i].ResetAllJointToRecord();
					SetFocusFrame(focusAnim.frames[i]);
				}
				GUI.color=UnityEngine.Color.white;
				GUI.skin=GUIHelper.skin;
			}
			
			GUI.skin=timeBarSkin;
			if(GUI.Button(rects[4],string.Empty)&&boolNotPressFrame)
			{
				// The click position in time along the bar: 20 px inside the window maps to time
				// 0, and 477 px maps to maxTimeLen.
				float time=(GUIHelper.GetMousePos().x-windowRect.x-rects[4].xMin)/rects[4].width*focusAnim.maxTimeLen;
				SetFocusFrame(focusAnim.AddFrame(time));
			}
		}
			
			GUI.DragWindow();
			// Only updates the shared tooltip while the cursor is inside this window.
			if(new Rect(0,0,windowRect.width,windowRect.height).Contains(Event.current.mousePosition))
				GUIHelper.tooltip=GUI.tooltip;
	}
	
	void SetFocusFrame(AnimFrame f)
	{
		focusFrame=f;
		GetComponent<FrameUI>().SetFocus(focusFrame);
	}
	
	void OnRecordKey(KeyCode keycode)
	{
		focusAnim.keyCode=keycode;
		// Runs as the KeyCodeUI callback, then has the owning anim set reset its key anims.
		focusAnim.animSet.ResetKeyAnims();
	}
	
	public void Show(TimeAnim anim)
	{
		focusAnim=anim;
		SetFocusFrame(anim.frames[0]);
		focusFrame.ResetAllJointToRecord();

		// In mouse-drag mode, focus moves to the animation's drag object, or is dropped if the
		// animation has none. The drag plane is then turned to the animation's stored rotation.
		if(mainUI.state==MainUI.State.MouseDrag)
		{
			if(anim.mouseDragObj)
			{
				anim.mouseDragObj.GetComponent<BasicObj>().OnFocus();
			}
			else if(GetComponent<BodyState>().focusObj)
			{
				GetComponent<BodyState>().focusObj.OnLooseFocus();				
			}
			MouseDragPlane.Instance().transform.rotation=Quaternion.Euler(anim.mouseDragPlaneRot);
		}
	}
}
