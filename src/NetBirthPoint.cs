/*
 * Spawns a robot body for a birth point, either over the network or locally. RPCBirth sets the
 * robot's file, team, player index and parts, then starts the inherited Load coroutine. Load may
 * first move the point to one of its team's spawn blocks, then instantiates the body prefab five
 * units above it. When that robot dies, OnBirthRobotDie clears the buffered RPCs and starts Load
 * again. Peers that don't own this point's network view skip both spawning and respawning.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class NetBirthPoint : BirthPoint {
    public RobotParts parts;

    protected override void Load()
    {
        // A peer that doesn't own this view returns here, while a point with no network view at
        // all still loads.
        if (networkView && !networkView.isMine)
        {
            return;
        }

        if (CrossScene.Instance().state == CrossScene.State.Game)
        {
            ResetPos();
        }

        // Online, Network.Instantiate in group 1 creates the body on every peer, and the buffered
        // RPCInitial passes this point's view ID so later connections also link the body back
        // here; offline, the body is initialized directly with this point.
        if (Network.peerType != NetworkPeerType.Disconnected)
        {
            body = Network.Instantiate(parts.bodyPrefab, transform.position + new Vector3(0, 5, 0), Quaternion.identity, 1) as GameObject;
            body.networkView.RPC("RPCInitial", RPCMode.AllBuffered, networkView.viewID);
        }
        else
        {
            body = GameObject.Instantiate(parts.bodyPrefab, transform.position + new Vector3(0, 5, 0), Quaternion.identity) as GameObject;
            body.GetComponent<BodyState>().Initial(this);
        }
    }

    protected virtual void ResetPos()
    {
        List<BirthBlock> birthList;
        if (team == Team.Blue)
        {
            birthList = BirthBlock.blueBirths;
        }
        else
        {
            birthList = BirthBlock.redBirths;
        }

        // Int Random.Range excludes its upper bound, so index is 0..Count-1. With no spawn blocks
        // for the team, the scene's DefaultBirth/Blue or DefaultBirth/Red object is used instead.
        if (birthList.Count > 0)
        {
            int index = UnityEngine.Random.Range(0, birthList.Count);
            transform.position = birthList[index].transform.position;
            transform.rotation = birthList[index].transform.rotation;
        }
        else if (team == Team.Blue)
        {
            transform.position = GameObject.Find("DefaultBirth/Blue").transform.position;
            transform.rotation = GameObject.Find("DefaultBirth/Blue").transform.rotation;
        }
        else
        {
            transform.position = GameObject.Find("DefaultBirth/Red").transform.position;
            transform.rotation = GameObject.Find("DefaultBirth/Red").transform.rotation;
        }
    }

    public override void OnBirthRobotDie(RobotMember member)
    {
        if (!networkView.isMine) 
        {
            return;
        }

        // Removes the dead body's buffered RPCs and this player's buffered group-1 calls, which
        // include the body's Network.Instantiate, so newly connecting peers don't recreate it.
        Network.RemoveRPCs(body.networkView.viewID);
        Network.RemoveRPCs(Network.player, 1);

        StartCoroutine(Load(2));
    }

    private static bool IsInRobotsFolder(string file)
    {
        if (string.IsNullOrEmpty(file) || file.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
        {
            return false;
        }
        // baseDir ends in exactly one separator, so a sibling such as "robots2" can't pass as a
        // prefix match; for example, "a.be5" passes while "../a.be5" resolves outside the folder
        // and fails.
        string baseDir = Path.GetFullPath("robots").TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
        string fullPath = Path.GetFullPath(Path.Combine("robots", file));
        return fullPath.StartsWith(baseDir, StringComparison.Ordinal);
    }

    [RPC]
    protected void RPCBirth(int playerIndex, int team, string robotType, string file)
    {
        // File names that resolve outside the robots folder are dropped before they become this
        // point's file path.
        if (!IsInRobotsFolder(file))
        {
            return;
        }
        this.file = "robots/" + file;
        this.team = (Team)team;
        this.playerIndex = playerIndex;
        // Parts come from the CreateManage on the scene's CreatingObjs object, keyed by robotType;
        // Load later instantiates parts.bodyPrefab.
        parts = GameObject.Find("CreatingObjs").GetComponent<CreateManage>().GetRobotParts(robotType);
        StartCoroutine(Load(0.1f));
    }
}
