/*
 * Yes/no dialog: Show sets the text and enables the component, and OnGUI draws the window while it
 * is enabled. OK disables it and then calls cbOnOK; Cancel only disables it.
 */
using UnityEngine;

public class QuestionDlg : MonoBehaviour
{
    public delegate void CBOnOK();
    public CBOnOK cbOnOK;

    string title;
    string content;
    public GUISkin skin;

    Rect windowRect = new Rect(441, 261, 300, 180);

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
    
    void WindowFunction(int windowID)
    {
        GUI.Label(new Rect(10, 20, 480, 200), content);

        if (GUI.Button(new Rect(30, 100, 100, 50), Lang.S(Lang.V.OK)))
        {
            // Disabling comes first, so a Show call made from inside the callback leaves the
            // dialog open.
            enabled = false;
            cbOnOK();
        }

        if (GUI.Button(new Rect(170, 100, 100, 50), Lang.S(Lang.V.Cancel)))
        {
            enabled = false;
        }
    }
}
