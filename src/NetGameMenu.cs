/*
 * Draws the in-game pause window. Enabling it frees the mouse cursor. Back disconnects and returns
 * to the hall or to level select, depending on online play. Cancel hides the window and locks the
 * cursor again. Suicide kills the player's robot and hides the window.
 */
using UnityEngine;

public class NetGameMenu : MonoBehaviour
{
    public Rect windowRect = new Rect(441, 261, 200, 250);
    void Awake()
    {
        CrossScene.Instance().state = CrossScene.State.Game;
    }
    void OnEnable()
    {
        Screen.lockCursor = false;
    }

    void OnDisable()
    {
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        windowRect = GUI.Window(13, windowRect, WindowFunction, Lang.S(Lang.V.Game_Menu));
    }
    void WindowFunction(int windowID)
    {
        if (GUI.Button(new Rect(50, 50, 100, 40), Lang.S(Lang.V.Back)))
        {
            Network.Disconnect();
            // Online play returns to the hall, and offline play returns to level select.
            if (CrossScene.Instance().boolOnline)
            {
				CrossScene.Instance().OnHall();
            }
            else
            {
				CrossScene.Instance().OnSelectLevel();
            }
        }
        if (GUI.Button(new Rect(50, 100, 100, 40), Lang.S(Lang.V.Cancel)))
        {           
            enabled = false;
            Screen.lockCursor = true;
        }
        if (GUI.Button(new Rect(50, 200, 100, 40), new GUIContent(Lang.S(Lang.V.Suicide),Lang.S(Lang.V.SuicideDesc))))
        {
            GetComponent<RobotUI>().member.Suicide();
            // The cursor stays unlocked here, unlike with Cancel.
            enabled = false;
        }

		GUI.DragWindow();
    }
}
