/*
 * Navigation bar for the robot type screen: Back returns to the main menu, and Next opens the
 * editor scene, drawn only once a robot type has been chosen.
 */
using UnityEngine;

public class RobotTypeUI : MonoBehaviour
{
    public GUISkin globalSkin;
    public Rect[] rects = new Rect[2];

    void Start()
    {
        // Stores the skin in GUIHelper's static field.
        GUIHelper.skin = globalSkin;
        rects[0] = new Rect( 50, 688, 100, 60);
        rects[1] = new Rect( 874, 688, 100, 60);
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        if ( GUI.Button(rects[0], Lang.S(Lang.V.Back)) )
        {
            Application.LoadLevel("mainmenu");
        }

        // Because of the &&, the Next button is not drawn at all while the type is empty.
        if ( CrossScene.Instance().robotType.Length > 0 && GUI.Button(rects[1], Lang.S(Lang.V.Next)) )
        {
            Application.LoadLevel("ManEditor");
        }
        GUIHelper.ShowToolTip();
    }
}
