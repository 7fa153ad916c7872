/*
 * Runs a networked match: on start it either hosts or connects as a client to a chosen host.
 * Hosting means an optional master-server listing, spawning the level plane and its own robot. The
 * server answers each joining client through NotifyClientJoinRoom with scores, timer state, a
 * player index and a team, and the client then registers itself and spawns its robot through
 * InitialGame. A shared countdown is drawn on every GUI pass; when it runs out, the plane's owner
 * resets the map and restarts every peer's timer over RPC. It also handles disconnects and the
 * menu and score keys.
 */
using UnityEngine;

public class NetGameUI : MonoBehaviour
{
    ScoreUI scoreUI;

    //birth point
    public GameObject birthPrefab = null;
    public GameObject planePrefab = null;
    public GameObject randomBirthPrefab;

    //match time
    float beginTime;
    public Rect[] rects = new Rect[1];
    /// <summary>
    /// Port the host listens on; clients connect to the port stored in the chosen host data
    /// instead.
    /// </summary>
    const ushort serverPort = 25002;
    /// <summary>
    /// Match length in seconds; clients overwrite it with the server's value in RPCSetTimer.
    /// </summary>
    float matchTime = 120;

    void Start( )
    {
        Screen.lockCursor = true;
        // Static registries are cleared so nothing carries over from an earlier session.
        PiecePool.Clear();
        BirthBlock.Clear();
        ScoreUI.PlayerInfor.Clear();

        scoreUI = GetComponent<ScoreUI>();
        rects[0] = new Rect(887, 23, 100, 100);

        // Host path: the connection limit is maxPlayer - 1 because the host takes one player slot,
        // and NAT punch-through is requested only when the machine has no public address.
        if( CrossScene.Instance().isServer == true )
        {
            //network
            Network.InitializeServer(
                (int)CrossScene.Instance().maxPlayer - 1,
                serverPort,
                !Network.HavePublicAddress()
                );
            // The master server comment is the level's short name, a '?' and the area number, so
            // area 3 ends the text with ?3.
            string comment = MD5Helper.Instance().GetShortName(CrossScene.Instance().selectLevel)
                + '?' + ((int)CrossScene.Instance().area);

            if( CrossScene.Instance().boolOnline == true )
            {
                //the master server
                MasterServer.RegisterHost(
                    CrossScene.Instance().gameTypeName,
                    CrossScene.Instance().roomName,
                    comment);
            }

            //add myself as player
            scoreUI.networkView.RPC("RPCAddPlayer", RPCMode.AllBuffered, 0,
                CrossScene.Instance().yourName, (int) Team.Blue);
            // The host took index 0, so the counter moves on and the first client gets index 1 in
            // NotifyClientJoinRoom.
            ++ScoreUI.PlayerInfor.lastPlayerIndex;

            //make plane for map construction and load level
            GameObject plane = (GameObject)Network.Instantiate(planePrefab, Vector3.zero,
                Quaternion.identity, 0);
            // The plane's second NetworkView carries the level load; because it is buffered,
            // clients that connect later also receive it.
            plane.GetComponents<NetworkView>()[1].RPC("RPCLoad", RPCMode.AllBuffered,
                "levels/"+CrossScene.Instance().selectLevel);

            InitialGame(Team.Blue);
        }
        else
        {
            // Client path: an error returned here is only logged; failures that come later arrive
            // in OnFailedToConnect.
            NetworkConnectionError error = Network.Connect(CrossScene.Instance().hostData.ip,
                                                                CrossScene.Instance().hostData.port);
            if( error != NetworkConnectionError.NoError )
                Debug.Log(error);
        }
    }

    /// <summary>
    /// Enables this component, which restarts the local timer through OnEnable if it was disabled.
    /// It spawns the network body, reads the robot's type string from the robot file's type node,
    /// and sends a buffered RPCBirth so current and later peers build the robot.
    /// </summary>
    void InitialGame(Team team)
    {
        //make me a playable character
        GetComponent<NetGameUI>().enabled = true;
        GameObject body = (GameObject)Network.Instantiate( birthPrefab, Vector3.zero, Quaternion.identity , 0);

        BECodeLib.BECode be = new BECodeLib.BECode();

        // Robot files live under robots/; the same path is sent to the server in
        // OnConnectedToServer.
        be.Load("robots/" + CrossScene.Instance().selectRobot, false);
        be.GetSon("type");
        string type;
        be.Read(out type);
        be.ToParent("root");

        body.networkView.RPC("RPCBirth", RPCMode.AllBuffered, ScoreUI.PlayerInfor.myIndex, (int)team, type, CrossScene.Instance().selectRobot);
    }

    void OnFailedToConnect(NetworkConnectionError info)
    {
        Debug.Log(info);
        // Connection failures are also shown in the chat in red.
        GetComponent<Chat>().AddMessage(info.ToString(), Color.red);
    }

    void OnConnectedToServer()
    {//client asks for all robot files
        GetComponent<Chat>().AddMessage(Lang.S(Lang.V.ConnectedtoHost), Color.white);
        networkView.RPC("RPCNotifyClientFiles", RPCMode.Server, "robots/" + CrossScene.Instance().selectRobot);
    }

    void OnDisconnectedFromServer()
    {
        // An offline session stays in the scene after losing the server; only an online one goes
        // back to the hall.
        if( CrossScene.Instance().boolOnline == false )
        {
            return;
        }
        CrossScene.Instance().OnHall();
    }

    void OnPlayerDisconnected( NetworkPlayer player )
    {
        // Buffered RPCs from the leaving player in groups 0 and 1 are removed so later joiners do
        // not replay them, then its network objects are destroyed.
        Network.RemoveRPCs(player, 0);
        Network.RemoveRPCs(player, 1);
        Network.DestroyPlayerObjects(player);
        // The name is read before DelPlayer removes the entry.
        ScoreUI.PlayerInfor infor = scoreUI.GetPlayer(player);
        networkView.RPC("RPCApplyGlobalMessage", RPCMode.All, infor.name + Lang.S(Lang.V.leaves_room));
        scoreUI.DelPlayer(infor.playerIndex);

        GetComponent<TransferManager>().DelPlayer( player );
    }

    public void NotifyClientJoinRoom(NetworkPlayer p)
    {
        scoreUI.NotifyAllScore( p );
        // The joiner receives the server's elapsed match time so its countdown lines up.
        GetComponent<NetGameUI>().NotifyBeginTime(p);

        // A new player goes to red only when blue has strictly more members, so a tie goes to
        // blue: blue 2 and red 1 gives red, while blue 1 and red 1 gives blue.
        if( scoreUI.blueTeam.Count > scoreUI.redTeam.Count )
        {//red
            // Post-increment: the client receives the current counter value and the next joiner
            // gets one more.
            networkView.RPC("RPCNotifyJoinRoom", p,
                ScoreUI.PlayerInfor.lastPlayerIndex++, (int)Team.Red);
        }
        else
        {//blue
            networkView.RPC("RPCNotifyJoinRoom", p,
                ScoreUI.PlayerInfor.lastPlayerIndex++, (int)Team.Blue);
        }
    }

    [RPC]
    void RPCNotifyJoinRoom(int myIndex, int team)
    {//client initialize robot
        GetComponent<Chat>().AddMessage(Lang.S(Lang.V.JoinRoom), Color.white);
        // Stored before InitialGame, which sends this index in RPCBirth.
        ScoreUI.PlayerInfor.myIndex = myIndex;

//add in my score
        scoreUI.networkView.RPC("RPCAddPlayer", RPCMode.AllBuffered, myIndex,
            CrossScene.Instance().yourName, team);

        InitialGame( (Team)team );
    }

    void OnGUI()
    {
        GUIHelper.SetMatrix();
        // Remaining seconds, measured from beginTime.
        float time = matchTime - (Time.time - beginTime);

        if( time <= 0 )
        {
            GroundPlane plane = GameObject.Find("Plane").GetComponent<GroundPlane>();
            // Only the peer owning the plane's network view does the reset. It drops the first
            // view's buffered RPCs, tells the other peers to reset, resets its own plane, then has
            // the others restart their timers.
            if( plane.networkView.isMine == true )
            {
                Network.RemoveRPCs(plane.GetComponents<NetworkView>()[0].viewID);
                plane.GetComponents<NetworkView>()[0].RPC("RPCReset", RPCMode.Others);
                plane.Reset();
                networkView.RPC("RPCSetBeginTime", RPCMode.Others);
            }
            // Every peer restarts its countdown here, the owner included.
            beginTime = Time.time;
        }
        
        // For example, 75.4 seconds left shows as 1:15.
        int minute = (int)(time / 60);
        int second = (int)(time % 60);
        GUI.Label(rects[0], minute.ToString() + ":" + second.ToString());
    }

    public void NotifyBeginTime(NetworkPlayer p)
    {
        // Elapsed time is sent rather than an absolute time because Time.time differs on each
        // machine.
        float elapse = Time.time - beginTime;
        networkView.RPC("RPCSetTimer", p, matchTime, elapse);
    }

    void OnEnable()
    {
        beginTime = Time.time;
    }

    void Update()
    {
        if( Input.GetButtonDown("Menu") )
        {//pull up net menu
            GetComponent<NetGameMenu>().enabled = true;
        }

        if (Input.GetButtonDown("Score"))
        {//show score
            scoreUI.enabled = !scoreUI.enabled;
        }
    }

    [RPC]
    void RPCSetTimer(float matchTime, float elapse)
    {
        this.matchTime = matchTime;
        // This rebuilds the start on the local clock: with 30 s elapsed on the server and a local
        // Time.time of 10, beginTime becomes -20 and the display shows 90 s left.
        beginTime = Time.time - elapse;
    }

    [RPC]
    void RPCSetBeginTime()
    {
        beginTime = Time.time;
    }
}
