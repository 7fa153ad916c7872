/*
 * Lists multiplayer rooms: Start lays out the rectangles and asks the master server for hosts of
 * this game type. Each GUI pass draws the window, shows rooms whose comment ends with the player's
 * area number, and offers refresh, the room screen and back. Picking a room stores its host data,
 * marks the player as a client and loads NetGame.
 */
using UnityEngine;

public class HallUI : MonoBehaviour
{
    public delegate void CBOnPre();
    public CBOnPre cbOnPre;

    public Rect windowRect = new Rect(162, 60, 700, 620);
    public Rect[] rects = new Rect[8];
    Vector2 scrollPosition = Vector2.zero;

    void Start()
    {
        CrossScene.Instance().Call();
        rects[0] = new Rect(20, 30, 300, 30);
        rects[1] = new Rect(330, 30, 220, 30);
        rects[2] = new Rect(560, 30, 120, 30);
        rects[3] = new Rect(20, 60, 660, 480);
        rects[4] = new Rect(0, 34, 300, 30);
        rects[5] = new Rect(20, 560, 120, 34);
        rects[6] = new Rect(290, 560, 120, 34);
        rects[7] = new Rect(560, 560, 120, 34);
        Refresh();
    }

    void Refresh()
    {
        MasterServer.ClearHostList();
        MasterServer.RequestHostList(CrossScene.Instance().gameTypeName);
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        windowRect = GUI.Window(15, windowRect, WindowFunction, Lang.S(Lang.V.multi_game) + " - " + Lang.S(CrossScene.Instance().area));
        GUIHelper.ShowToolTip();
    }

    void WindowFunction(int windowID)
    {
        GUI.Label(rects[0], Lang.S(Lang.V.Name));
        GUI.Label(rects[1], Lang.S(Lang.V.Map));
        GUI.Label(rects[2], Lang.S(Lang.V.Players));

        //rooms of this game in the player's area; the comment is "<map>?<area>"
        HostData[] hosts = MasterServer.PollHostList();
        // Content height is 34 (rects[4].yMin) per polled host: five hosts give 170.
        scrollPosition = GUI.BeginScrollView(rects[3], scrollPosition, new Rect(0, 0, 1, hosts.Length * rects[4].yMin));
        int row = 0;
        foreach (HostData host in hosts)
        {
            int cut = host.comment.LastIndexOf('?');
            // Example: the comment "arena?1" shows map "arena" when the area is 1. A comment
            // without '?' is skipped, and the split is at the last '?'.
            if (cut < 0 || host.comment.Substring(cut + 1) != ((int)CrossScene.Instance().area).ToString())
                continue;
            float y = rects[4].yMin * row++;
            if (GUI.Button(new Rect(rects[4].xMin, y, rects[4].width, rects[4].height), host.gameName))
            {
                CrossScene.Instance().hostData = host;
                CrossScene.Instance().isServer = false;
                Application.LoadLevel("NetGame");
            }
            // Scroll view coordinates start at its corner, so the header x positions lose
            // rects[3]'s 20: map at 310, players at 540.
            GUI.Label(new Rect(rects[1].xMin - rects[3].xMin, y, rects[1].width, rects[4].height), host.comment.Substring(0, cut));
            GUI.Label(new Rect(rects[2].xMin - rects[3].xMin, y, rects[2].width, rects[4].height), host.connectedPlayers + "/" + host.playerLimit);
        }
        GUI.EndScrollView();

        if (GUI.Button(rects[5], Lang.S(Lang.V.Refresh)))
        {
            Refresh();
        }

        if (GUI.Button(rects[6], Lang.S(Lang.V.GameRoom)))
        {
            enabled = false;
            GetComponent<RoomInforUI>().enabled = true;
        }

        if (GUI.Button(rects[7], Lang.S(Lang.V.Back)))
        {
            // cbOnPre must be set before Back is clicked, or the call throws
            // NullReferenceException.
            cbOnPre();
        }

        GUI.DragWindow();
        // Coordinates inside the window function are window-local, hence the 0,0 origin.
        if (new Rect(0, 0, windowRect.width, windowRect.height).Contains(Event.current.mousePosition))
        {
            GUIHelper.tooltip = GUI.tooltip;
        }
    }
}
