/*
 * Text-entry dialog: Show fills in the title and starting text and enables the component. OK
 * disables the window and passes the edited text to cbOnOK; Cancel drops the edit.
 */
using UnityEngine;

public class RenameDlg : MonoBehaviour
{
    public delegate void CBOnOK( string content );
    public CBOnOK cbOnOK;

    string title;
    string content;
    public GUISkin skin;

    Rect windowRect = new Rect(441, 261, 300, 180);
    public Rect[] rects = new Rect[3];

    public void Show(string title, string content)
    {
        enabled = true;
        this.title = title;
        this.content = content;
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix(skin);
        windowRect = GUI.Window(14, windowRect, WindowFunction, title);
    }

    void Start()
    {
        rects[0] = new Rect(17, 50, 269, 34);
        rects[1] = new Rect(30, 100, 100, 50);
        rects[2] = new Rect(170, 100, 100, 50);
    }

    void WindowFunction(int windowID)
    {
        // TextField returns the edited string on every pass, so content always holds the current
        // input.
        content = GUI.TextField(rects[0], content);

        if (GUI.Button(rects[1], Lang.S(Lang.V.OK)))
        {
            enabled = false;
            cbOnOK(content);
        }

        if (GUI.Button(rects[2], Lang.S(Lang.V.Cancel)))
        {
            enabled = false;
        }
    }
}
