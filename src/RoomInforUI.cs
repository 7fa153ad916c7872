/*
 * Room setup window shown before hosting. It writes the room name and player limit straight into
 * CrossScene and shows the chosen level. Its buttons are Cancel, back to the hall; Change, to pick
 * another level; and Play. Play is offered only when a level is selected, and it marks this peer
 * as server before loading NetGame, where NetGameUI takes its hosting path.
 */
using UnityEngine;

public class RoomInforUI : MonoBehaviour
{
    string levelName;

    public Rect[] rects = new Rect[10];

    void Start()
    {
        rects[0] = new Rect(347, 256, 397, 201);
        rects[1] = new Rect(2, 30, 100, 100);
        rects[2] = new Rect(88, 40, 215, 28);
        rects[3] = new Rect(2, 66, 123, 100);
        rects[4] = new Rect(88, 71, 100, 28);
        rects[5] = new Rect(242, 153, 100, 34+1);
        rects[6] = new Rect(304, 103, 90, 34+1);
        rects[7] = new Rect(62, 153, 100, 34+1);
        rects[8] = new Rect(2, 98, 100, 100);
        rects[9] = new Rect(88, 104, 212, 28);
        // A selected level whose file is missing under levels/ is cleared, which hides Play.
        if( ! System.IO.File.Exists("levels/"+CrossScene.Instance().selectLevel) )
        {
            CrossScene.Instance().selectLevel = string.Empty;
        }
        levelName = MD5Helper.Instance().GetShortName(CrossScene.Instance().selectLevel);
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        // Storing the returned rect keeps the window where the user drags it.
        rects[0] = GUI.Window(16, rects[0], WindowFunction, Lang.S(Lang.V.GameRoom));
    }
    
    void WindowFunction(int windowID)
    {
        GUI.Label(rects[1], Lang.S(Lang.V.Name));
        CrossScene.Instance().roomName = GUI.TextField(rects[2], CrossScene.Instance().roomName);

        GUI.Label(rects[3], Lang.S(Lang.V.Players));
        string maxPlayer = GUI.TextField(rects[4], CrossScene.Instance().maxPlayer.ToString());
        // Non-numeric input falls back to 64, and numbers are clamped to 2..64: 1 becomes 2 and
        // 100 becomes 64.
        if (!NumberCheck.IsUint32(maxPlayer))
        {
            CrossScene.Instance().maxPlayer = 64;
        }
        else
        {
            CrossScene.Instance().maxPlayer = System.Math.Min(64u, System.Math.Max(System.Convert.ToUInt32(maxPlayer), 2u));
        }

        GUI.Label(rects[8], Lang.S(Lang.V.Map));
        // The returned text is ignored, so the map name cannot be edited here.
        GUI.TextField(rects[9], levelName);

        if (GUI.Button(rects[5], Lang.S(Lang.V.Cancel)))
        {
            enabled = false;
            GetComponent<HallUI>().enabled = true;
        }

        if (GUI.Button(rects[6], Lang.S(Lang.V.Change)))
        {
            CrossScene.Instance().isServer = true;
            CrossScene.Instance().OnSelectLevel();
        }

        if (CrossScene.Instance().selectLevel.Length > 0 && GUI.Button(rects[7], Lang.S(Lang.V.Play)))
        {
            CrossScene.Instance().isServer = true;
            Application.LoadLevel("NetGame");
        }

        GUI.DragWindow();
    }
}
