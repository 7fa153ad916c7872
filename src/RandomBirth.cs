/*
 * Computer-controlled birth point. On Start it lists the .be5 files in the robots folder, and each
 * birth loads a random one with RobotAI attached. Each Load lowers leftBirthNum and births again
 * until it reaches zero. Each death respawns while lifeNum exceeds one, then invokes cbOnDie.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class RandomBirth : NetBirthPoint {
    public delegate void CBOnDie();
    public CBOnDie cbOnDie;


    private List<FileInfo> robotFiles;
    private int leftBirthNum = 1;

    public void SetBirthNum(int num)
    {
        // The initial birth count is capped at lifeNum.
        leftBirthNum = Mathf.Min(lifeNum, num);
    }

    protected virtual void Start()
    {
        if (robotFiles == null)
        {
            DirectoryInfo di = new DirectoryInfo("robots");
            FileInfo[] fis = di.GetFiles();
            robotFiles = new List<FileInfo>();
            foreach (FileInfo fi in fis)
            {
                // This is a substring match, so any name containing ".be5" anywhere counts.
                if (fi.Name.IndexOf(".be5") >= 0)
                {
                    robotFiles.Add(fi);
                }
            }
        }
        GetComponent<Renderer>().enabled = false;

        Birth(-1);
    }

    protected override void Load()
    {
        base.Load();
        body.AddComponent<RobotAI>();

        RobotMember member = body.GetComponent<RobotMember>();
        member.energy = 45;
        member.coolRate = 100;
        member.maxHealth = robotHP;
        member.damageRate = damageRate;

        // With SetBirthNum(3), Start births once, then Load goes 3→2 and births, 2→1 and births,
        // 1→0 and stops, giving three robots.
        if (leftBirthNum > 0)
        {
            --leftBirthNum;
            if (leftBirthNum > 0)
            {
                Birth(-1);
            }
        }
    }

    public override void OnBirthRobotDie(RobotMember member)
    {
        // With lifeNum 3, the first two deaths respawn and the third doesn't. A respawn reuses the
        // dead robot's playerIndex, so it keeps the same scoreboard entry.
        if (lifeNum > 1)
        {
            playerIndex = member.playerIndex;
            Birth(playerIndex);
        }
        --lifeNum;
        print("num left" + lifeNum);

        if (cbOnDie != null)
        {
            cbOnDie();
        }
    }

    protected override void OnLevelUp()
    {
    }

    protected override void ResetPos()
    {
    }

    private void Birth(int index)
    {
        if (robotFiles.Count == 0)
        {
            return;
        }
        // A new online robot takes the next player index and is added to every peer's scoreboard
        // as Team.Red; offline or on respawn, the given index is used as is, so an offline first
        // birth gets -1.
        if (index < 0 && Network.peerType != NetworkPeerType.Disconnected)
        {
            playerIndex = ScoreUI.PlayerInfor.lastPlayerIndex++;

            GameObject.Find("Main Camera").networkView.RPC(
               "RPCAddPlayer", RPCMode.All,
               playerIndex, "机器人", (int)Team.Red);
        }
        else
        {
            playerIndex = index;
        }

        string file = robotFiles[Random.Range(0, robotFiles.Count)].Name;

        // Reads the "type" entry of the chosen file to pick the parts, then calls RPCBirth locally
        // instead of over the network.
        BECodeLib.BECode be = new BECodeLib.BECode();
        be.Load("robots/" + file, false);
        be.GetSon("type");
        string type;
        be.Read(out type);
        be.ToParent("root");

        
        RPCBirth(playerIndex, (int)team, type, file);
    }
}
