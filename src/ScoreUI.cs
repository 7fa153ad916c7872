/*
 * Keeps a blue and a red roster of players, draws them as a two-column scoreboard and keeps every
 * peer's copy in step through RPCs. The server does the authoritative work. RPCAddPlayer records
 * each remote sender, DelPlayer forwards removals, NotifyAllScore gives one client the full score
 * table and each body's health, and Update pushes the ping table to every connected client every
 * five seconds. Clients only store what those RPCs deliver. Lookups search blue first, then red.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoreUI : MonoBehaviour {
	/// <summary>
	/// One scoreboard row. The two static fields belong to the type rather than to any row, and
	/// Clear zeroes both of them.
	/// </summary>
	public class PlayerInfor {
		public static int myIndex;
		public static int lastPlayerIndex = 0;
		
		public int playerIndex;
		/// <summary>
		/// Set only on the server and only for rows whose index is not 0 (see RPCAddPlayer); on
		/// clients it keeps its default value.
		/// </summary>
		public NetworkPlayer player;
		public Team team;
		public string name;
		public int score;
		public int kills;
		public int death;
		/// <summary>
		/// Written by RPCChangePing and shown only on clients; the server draws the live ping
		/// instead.
		/// </summary>
		public int ping;
		
		public static void Clear()
		{
			myIndex = lastPlayerIndex = 0;
		}
	}
	/// <summary>
	/// Time.time of the last ping broadcast; because it starts at 0, the first broadcast happens
	/// once Time.time reaches 5.
	/// </summary>
	float timer;
	public List<PlayerInfor> blueTeam = new List<PlayerInfor>();
	public List<PlayerInfor> redTeam = new List<PlayerInfor>();
	/// <summary>
	/// Index 0 is the outer box, 1 and 2 are the team scroll areas, and 3 to 7 are column cells
	/// whose xMin is the column offset and whose yMin doubles as the row height.
	/// </summary>
	public Rect[] rects = new Rect[8];
	/// <summary>
	/// Per-team origin that is added to the header cells only.
	/// </summary>
	public Rect[] topRects = new Rect[2];
	Vector2 scrollPosition = Vector2.zero;
	/// <summary>
	/// Linear search that returns the first match; if no row has the index it logs an error and
	/// returns null.
	/// </summary>
	public PlayerInfor GetPlayer(int playerIndex)
	{
		for(int i=0; i<blueTeam.Count; ++i)
		{
			if(blueTeam[i].playerIndex == playerIndex){
				return blueTeam[i];
			}
		}

		for(int i=0; i<redTeam.Count; ++i)
		{
			if(redTeam[i].playerIndex == playerIndex){
				return redTeam[i];
			}
		}
		
		Debug.LogError("cant find player index=" + playerIndex);
		return null;
	}

	/// <summary>
	/// Same search as above, but it matches on the stored NetworkPlayer, which is only set on the
	/// server.
	/// </summary>
	public PlayerInfor GetPlayer(NetworkPlayer p)
	{
		for(int i=0; i<blueTeam.Count; ++i)
		{
			if(blueTeam[i].player == p){
				return blueTeam[i];
			}
		}
		
		for(int i=0; i<redTeam.Count; ++i)
		{
			if(redTeam[i].player == p){
				return redTeam[i];
			}
		}
		
		Debug.LogError("cant find player=" + p);
		return null;
	}

	/// <summary>
	/// Removes at most one matching row from each list. On clients the RPC branch is skipped, so
	/// RPCDelPlayer calling back into this method does not re-broadcast.
	/// </summary>
	public void DelPlayer(int playerIndex)
	{
		for(int i=0; i<blueTeam.Count; ++i)
		{
			if(blueTeam[i].playerIndex == playerIndex){
				blueTeam.RemoveAt(i); break;
			}
		}
		
		for(int i=0; i<redTeam.Count; ++i)
		{
			if(redTeam[i].playerIndex == playerIndex){
				redTeam.RemoveAt(i); break;
			}
		}

		if(Network.isServer){
			networkView.RPC("RPCDelPlayer", RPCMode.Others, playerIndex);
		}
	}

	/// <summary>
	/// Sends only to p: first every row's death, kill and score values, then the health of each
	/// object tagged Body, sent through that object's own networkView.
	/// </summary>
	public void NotifyAllScore(NetworkPlayer p)
	{
		foreach(PlayerInfor i in blueTeam)
		{
			networkView.RPC("RPCChangeScore", p, i.playerIndex, i.death, i.kills, i.score);
		}

		foreach(PlayerInfor i in redTeam)
		{
			networkView.RPC("RPCChangeScore", p, i.playerIndex, i.death, i.kills, i.score);
		}
		
		GameObject[] bodyObjs = GameObject.FindGameObjectsWithTag("Body");
		foreach(GameObject obj in bodyObjs){
			RobotMember rm = obj.GetComponent<RobotMember>();
			rm.networkView.RPC("RPCChangeHP", p, rm.health);
		}
	}

	/// <summary>
	/// Index 0 is the server's own row, which is reported as 0 ping because it has no connection to
	/// measure.
	/// </summary>
	public void NotifyAllPing(NetworkPlayer p)
	{
		//blue
		foreach(PlayerInfor i in blueTeam)
		{
			if(i.playerIndex == 0){//server
				networkView.RPC("RPCChangePing", p, i.playerIndex, 0);
			}else{
				networkView.RPC("RPCChangePing", p, i.playerIndex, Network.GetLastPing(i.player));
			}
		}
		//red
		foreach(PlayerInfor i in redTeam)
		{
			if(i.playerIndex == 0){//server
				networkView.RPC("RPCChangePing", p, i.playerIndex, 0);
			}else{
				networkView.RPC("RPCChangePing", p, i.playerIndex, Network.GetLastPing(i.player));
			}
		}
	}

	void Update(){
		// Only the server can measure pings, so clients do nothing here.
		if(!Network.isServer) return;

		//每5秒刷新一次ping
		if(Time.time - timer >= 5){
			//blue
			foreach(PlayerInfor i in blueTeam)
			{
				// Skips the server's row and any row whose player has no IP address recorded.
				if(i.playerIndex == 0 || i.player.ipAddress.Length < 1)//server || have't connected
					continue;
				// Each client receives the whole table, so with 3 clients and 6 rows one refresh
				// costs 18 RPCs.
				NotifyAllPing(i.player);
			}
			//red
			foreach(PlayerInfor i in redTeam)
			{
				if(i.playerIndex == 0 || i.player.ipAddress.Length < 1)//server || have't connected
					continue;
				NotifyAllPing(i.player);
			}

			timer = Time.time;
		}
	}

	// Use this for initialization
	void Start () {
		//box
		rects[0] = new Rect(71, 85, 900, 687);
		//blue
		rects[1] = new Rect(87, 117, 400, 640);
		//red
		rects[2] = new Rect(552, 117, 400, 640);
		//field
		rects[3] = new Rect(0, 30, 100, 34);
		rects[4] = new Rect(354, 30, 100, 34);
		rects[5] = new Rect(107, 30, 100, 34);
		rects[6] = new Rect(180, 30, 100, 34);
		rects[7] = new Rect(250, 30, 100, 34);

		//top
		//blue
		topRects[0] = new Rect(80, 60, 900, 700);
		//red
		topRects[1] = new Rect(549, 60, 400, 183);
	}
	
	void OnGUI()
	{
		// The rects below are in GUIHelper's matrix space, so the matrix must be set before any
		// drawing.
		GUIHelper.SetMatrix();
		GUI.Box(rects[0], string.Empty);

		GUI.contentColor = new Color(0, 0, 1);
		DrawList(rects[1], topRects[0], blueTeam);

		GUI.contentColor = new Color(1, 0, 0);
		DrawList(rects[2], topRects[1], redTeam);
	}

	void DrawList(Rect rect, Rect top, List<PlayerInfor> list)
	{
		// The header cells are drawn outside the scroll view, offset by the team's top origin.
		GUI.Label(new Rect(rects[3].xMin + top.xMin, rects[3].yMin + top.yMin, rects[3].width, rects[3].height), Lang.S(Lang.V.Name));
		GUI.Label(new Rect(rects[4].xMin + top.xMin, rects[4].yMin + top.yMin, rects[4].width, rects[4].height), Lang.S(Lang.V.Ping));
		GUI.Label(new Rect(rects[5].xMin + top.xMin, rects[5].yMin + top.yMin, rects[5].width, rects[5].height), Lang.S(Lang.V.Death));
		GUI.Label(new Rect(rects[6].xMin + top.xMin, rects[6].yMin + top.yMin, rects[6].width, rects[6].height), Lang.S(Lang.V.Kill));
		GUI.Label(new Rect(rects[7].xMin + top.xMin, rects[7].yMin + top.yMin, rects[7].width, rects[7].height), Lang.S(Lang.V.Score));

		// The content height is rows × rects[4].yMin, so 5 rows give 5 × 30 = 150.
		scrollPosition = GUI.BeginScrollView(rect, scrollPosition, new Rect(0, 0, 1, list.Count*(rects[4].yMin)));
		for(int i=0; i<list.Count; ++i)
		{
			// Rows sit inside the scroll view at y = rects[3].yMin × i, so row 2 is at 60 and does
			// not use the top offset.
			GUI.Label(new Rect(rects[3].xMin, rects[3].yMin*i, rects[3].width, rects[3].height), list[i].name);
			int ping;
			// The server reads the live ping; clients show the last value received.
			if(Network.isServer){
				ping = Network.GetLastPing(list[i].player);
			}else{
				ping = list[i].ping;
			}
			GUI.Label(new Rect(rects[4].xMin, rects[4].yMin*i, rects[4].width, rects[4].height), ping.ToString());
			GUI.Label(new Rect(rects[5].xMin,rects[5].yMin*i,rects[5].width,rects[5].height),list[i].death.ToString());
			GUI.Label(new Rect(rects[6].xMin,rects[6].yMin*i,rects[6].width,rects[6].height),list[i].kills.ToString());
			GUI.Label(new Rect(rects[7].xMin,rects[7].yMin*i,rects[7].width,rects[7].height),list[i].score.ToString());
		}
		
		GUI.EndScrollView();
	}

	/// <summary>
	/// Any team value other than Blue goes to the red list. On the server, a remote player (index
	/// not 0) gets the RPC sender recorded as its NetworkPlayer, which the ping queries and
	/// GetPlayer(NetworkPlayer) depend on. A join message is then broadcast to all peers.
	/// </summary>
	[RPC]
	void RPCAddPlayer(int playerIndex, string name, int team, NetworkMessageInfo infor)
	{
		PlayerInfor pi = new PlayerInfor();
		pi.name = name;
		pi.playerIndex = playerIndex;
		pi.team = (Team)team;
		
		if(team == (int)Team.Blue)
		{
			blueTeam.Add(pi);
		}else{
			redTeam.Add(pi);
		}
		
		if(Network.isServer && playerIndex != 0){
			pi.player = infor.sender;
			networkView.RPC("RPCApplyGlobalMessage", RPCMode.All, pi.name + Lang.S(Lang.V.JoinRoom));
		}
	}

	/// <summary>
	/// Overwrites the local counters with the server's values instead of adding to them.
	/// </summary>
	[RPC]
	void RPCChangeScore(int playerIndex, int death, int kill, int score)
	{
		PlayerInfor pi = GetPlayer(playerIndex);
		pi.death = death;
		pi.kills = kill;
		pi.score = score;
	}
	
	/// <summary>
	/// The killer gains one kill and one score point, and the dead player's death count is not
	/// changed here. The chat line takes the killer's team colour.
	/// </summary>
	[RPC]
	void RPCKill(int killer, int deadone)
	{
		PlayerInfor pk = GetPlayer(killer);
		pk.kills++;
		pk.score++;
		PlayerInfor pd = GetPlayer(deadone);
		if(pk.team == Team.Blue){
			gameObject.GetComponent<Chat>().AddMessage(pk.name + " " + Lang.S(Lang.V.kills) + " " + pd.name, Color.blue);
		}else{
			gameObject.GetComponent<Chat>().AddMessage(pk.name + " " + Lang.S(Lang.V.kills) + " " + pd.name, Color.red);
		}
	}

	[RPC]
	void RPCChangePing(int playerIndex, int ping)
	{
		PlayerInfor pi = GetPlayer(playerIndex);
		pi.ping = ping;
	}

	[RPC]
	void RPCDelPlayer(int playerIndex)
	{
		DelPlayer(playerIndex);
	}
}
