/*
 * Shows the edit window for a selected robot part and keeps track of whether the part is a plain
 * child piece (Son) or a rotating joint (Joint), decided by whether it carries a Rotator. Enabling
 * the component picks which scene helper to show from the main UI's mode: the rotate ball, the
 * selection cube, or the drag plane plus the rotate ball for mouse-drag animation. Disabling hides
 * all three. The window's buttons delete the part or turn it into a joint and back. After either
 * change, the direct children of /Body attached to this part are reconnected to the right
 * rigidbody.
 */
using BECodeLib;
using UnityEngine;

public class ObjUI : MonoBehaviour
{
    Icons icons;
    MainUI mainUI;

    public enum State {Son, Joint}
    public State state;
    public Rotator joint;

    public Rect[] rects = new Rect[2];
    public Rect windowRect2 = new Rect(467, 8, 93, 90);

    /// <summary>
    /// False for the shoulder and for parts whose attach parent has a MeleeObj, which hides the Add
    /// Joint button.
    /// </summary>
    bool canMakeJoint;

    protected virtual void Start()
    {
        rects[0] = new Rect(13, 46+1, 70, 34);
        rects[1] = new Rect(12, 11, 70, 34);
    }

    protected void OnEnable()
    {
        joint = GetComponent<Rotator>();
        state = joint == null ? State.Son : State.Joint;
        if( CrossScene.Instance().state != CrossScene.State.MainMenu )
        {
            icons = GameObject.Find("/Icons").GetComponent<Icons>();
        }
        mainUI = GameObject.Find("/Main Camera").GetComponent<MainUI>();
        if( state == State.Joint && mainUI.state == MainUI.State.Anim )
        {
            RotateBall.Instance().Show(gameObject);
        }
        else if( mainUI.state == MainUI.State.Select )
        {
            SelectCube.Instance().Show(transform);
        }
        else if( mainUI.state == MainUI.State.MouseDrag && GameObject.Find("/Body").GetComponent<TimeAnimUI>().focusAnim != null )
        {
            // Mouse-drag mode also gives the focused animation and the robot's mover the rigidbody
            // to drag and the animation's stored drag plane rotation.
            MouseDragPlane.Instance().Show(transform);
            RotateBall.Instance().Show(gameObject);
            GameObject.Find("/Body").GetComponent<TimeAnimUI>().focusAnim.mouseDragObj = GetComponent<GameObj>();
            TimeAnim anim = GameObject.Find("/Body").GetComponent<TimeAnimUI>().focusAnim;
            GameObject.Find("/Body").GetComponent<RobotMove>().SetMouseDragObj(collider.attachedRigidbody, anim.mouseDragPlaneRot);
        }

        if( this.gameObject == GameObject.Find("/Body/Shoulder") )
        {
            canMakeJoint = false;
        }
        else
        {
            // The ! on a component uses Unity's null test, so this is true only when the parent
            // has no MeleeObj.
            canMakeJoint = ! GetComponent<AttachObj>().parent.GetComponent<MeleeObj>();
        }
    }

    void OnDisable()
    {
        RotateBall.Instance().Show(null);
        SelectCube.Instance().Show(null);
        MouseDragPlane.Instance().Show(null);
    }

    void OnGUI()
    {
        // The shoulder gets no window at all.
        if( gameObject == GameObject.Find("/Body/Shoulder"))
        {
            return;
        }
        GUIHelper.SetMatrix();
        windowRect2 = GUI.Window(0, windowRect2, WindowFunction, string.Empty);
        GUIHelper.ShowToolTip();
    }

    void WindowFunction(int windowID)
    {
        if( GUI.Button(rects[0], new GUIContent(icons.icons[(int)Icons.Index.Delete], Lang.S(Lang.V.Delete))) )
        {
            GetComponent<BasicObj>().OnDelete();
        }

        if( state == State.Son )
        {
            if( canMakeJoint && GUI.Button(rects[1], new GUIContent(icons.icons[(int)Icons.Index.AddJoint], Lang.S(Lang.V.Add_Joint))) )
            {
                // A joint needs its own rigidbody, and the Rotators of the attached children are
                // then rewired to it.
                Rigidbody rigid = gameObject.AddComponent<Rigidbody>();
                joint = gameObject.AddComponent<Rotator>();
                GameObject.Find("/Body").GetComponent<AnimSet>().NotifyAddJoint( joint );
                ResetSonConnectRigidbody(GameObject.Find("/Body").transform, transform, rigid);
                if( mainUI.state == MainUI.State.Anim )
                {
                    RotateBall.Instance().Show(gameObject);
                }
                state = State.Joint;
            }
        }
        else
        {
            if( GUI.Button(rects[1], new GUIContent(icons.icons[(int)Icons.Index.DelJoint], Lang.S(Lang.V.RemoveJoint))) )
            {
                AttachObj attach = GetComponent<AttachObj>();
                // Destroy takes effect at the end of the frame, not at once. The part is then
                // reparented to its attach parent, and its children are rewired to the parent's
                // rigidbody.
                Destroy(GetComponent<Rotator>());
                Destroy(GetComponent<ConfigurableJoint>());
                Destroy(GetComponent<Rigidbody>());
                transform.parent = attach.parent;
                attach.ResetRotation();
                GameObject.Find("/Body").GetComponent<AnimSet>().NotifyDelJoint( joint );
                ResetSonConnectRigidbody(GameObject.Find("/Body").transform, transform, attach.parent.collider.attachedRigidbody);
                RotateBall.Instance().Show(null);
                state = State.Son;
            }
        }
        // Subclass hook that draws extra controls before the window is made draggable.
        OtherUI();
        GUI.DragWindow();
        // The mouse position is in window-local coordinates here, so the tooltip is taken only
        // while the pointer is inside this window.
        if( new Rect(0, 0, windowRect2.width, windowRect2.height).Contains(Event.current.mousePosition) )
        {
            GUIHelper.tooltip = GUI.tooltip;
        }
    }

    protected virtual void OtherUI()
    {
    }

    void ResetSonConnectRigidbody(Transform trans, Transform parent, Rigidbody rigid)
    {
        // Only the direct children of trans are scanned; each one with an AttachObj whose parent
        // is the given part has its Rotator pointed at rigid.
        for( int i=0; i<trans.childCount; ++i )
        {
            Transform son = trans.GetChild(i);
            AttachObj attach = son.GetComponent<AttachObj>();
            if( ! attach )
                continue;
            if( attach.parent == parent )
            {
                son.GetComponent<Rotator>().ResetRigidBody(rigid);
            }
        }
    }
}
