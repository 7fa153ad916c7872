/*
 * Copies files between networked players over RPC. The sender reads a file, compresses it with
 * BZip2, base64-encodes it, and sends a header followed by 1024-character chunks. The receiver
 * appends chunks in recvFiles until the announced length is reached, then decodes, writes the file
 * and fires its callback. A client's announced file list becomes a per-player queue in needFiles.
 * The queue is drained one file at a time, with RequestNextFile as its own completion callback,
 * and the player is passed to NetGameUI once the queue is empty.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.BZip2;

public class TransferManager : MonoBehaviour
{
    /// <summary>
    /// Receive state for one pending file. base64 accumulates chunks, len is the expected base64
    /// length, and orilen is the uncompressed size. sender is set only by WantFile.
    /// </summary>
    private class RecvFileInfor
    {
        public string base64;
        public int len;
        public int orilen;
        public CBOnGetFile cb;
        public NetworkPlayer sender;
    }
    private const int blocklength = 1024;
    /// <summary>
    /// Per-player list of missing filenames. An entry is created by RPCNotifyClientFiles and
    /// removed only by DelPlayer.
    /// </summary>
    Dictionary<NetworkPlayer, List<string>> needFiles = new Dictionary<NetworkPlayer, List<string>>();
    public delegate void CBOnGetFile(NetworkPlayer player);

    /// <summary>
    /// Keyed by filename, so only one transfer of a given name can be pending. Requesting the same
    /// name again before it completes makes Dictionary.Add throw.
    /// </summary>
    Dictionary<string, RecvFileInfor> recvFiles = new Dictionary<string, RecvFileInfor>();
    //---------------------------------------------------------------------
    public void DelPlayer(NetworkPlayer p)
    {
        this.needFiles.Remove(p);
        // Keys are collected first because removing entries while enumerating the dictionary would
        // invalidate the enumerator.
        List<string> removeKeys = new List<string>();
        foreach (KeyValuePair<string, RecvFileInfor> var in this.recvFiles)
        {
            if (var.Value.sender == p)
                removeKeys.Add(var.Key);
        }
        foreach (string key in removeKeys)
            this.recvFiles.Remove(key);
    }

    //RPC:-------------------------------------------------------------
    [RPC]
    void RPCNotifyClientFiles(string files, NetworkMessageInfo infor)
    {
        this.needFiles.Add(infor.sender, new List<string>());
        print("NotifyClientFiles:" + files);
        // Names are colon-separated. Paths that resolve outside the working directory are skipped,
        // and so are files already on disk. For example, "a.obj:b.png" with only a.obj present
        // queues just b.png.
        string[] arr = files.Split(':');
        foreach (string file in arr)
        {
            if (!IsInsideWorkingDirectory(file))
            {
                print("skip file:" + file);
                continue;
            }
            if (!File.Exists(file))
            {
                this.needFiles[infor.sender].Add(file);
                print("need file:" + file);
            }
        }
        this.RequestNextFile(infor.sender);
    }
    void RequestNextFile(NetworkPlayer p)
    {
        List<string> files = this.needFiles[p];
        if (files.Count > 0)
        {
            // The last name is taken, and RequestNextFile is passed as the callback, so the next
            // file is requested only after this one finishes.
            this.WantFile(p,files[files.Count-1], RequestNextFile);
            files.RemoveAt(files.Count - 1);
        }
        else
        {
            this.GetComponent<NetGameUI>().NotifyClientJoinRoom(p);
        }
    }

    public void WantFileFromHost(string filename, CBOnGetFile cb)
    {
        // sender stays default here, so DelPlayer never matches transfers requested from the host.
        this.recvFiles.Add(filename, new RecvFileInfor());
        RecvFileInfor info = this.recvFiles[filename];
        info.cb = cb;
        this.networkView.RPC("RPCNotifyWantFile", RPCMode.Server, filename);
    }
    public void WantFile(NetworkPlayer player, string filename, CBOnGetFile cb)
    {
        this.recvFiles.Add(filename, new RecvFileInfor());
        RecvFileInfor info = this.recvFiles[filename];
        info.cb = cb;
        info.sender = player;
        this.networkView.RPC("RPCNotifyWantFile", player, filename);
    }

    /// <summary>
    /// Resolves the path against the current directory and requires the result to start with that
    /// directory plus a trailing separator. For example, "../x" resolves outside and returns false.
    /// The separator also stops a sibling such as "game2" from matching base "game". Paths that
    /// make Path throw are rejected.
    /// </summary>
    private static bool IsInsideWorkingDirectory(string file)
    {
        if (string.IsNullOrEmpty(file))
            return false;
        string baseDir = Path.GetFullPath(Directory.GetCurrentDirectory());
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            baseDir += Path.DirectorySeparatorChar;
        string full;
        try
        {
            // A rooted file makes Path.Combine return it unchanged, so absolute paths are checked
            // by the same prefix test.
            full = Path.GetFullPath(Path.Combine(baseDir, file));
        }
        catch (System.Exception)
        {
            return false;
        }
        return full.StartsWith(baseDir, System.StringComparison.OrdinalIgnoreCase);
    }

    [RPC]
    void RPCNotifyWantFile(string file,NetworkMessageInfo infor)
    {
        if (!IsInsideWorkingDirectory(file))
        {
            print("refuse file:" + file);
            return;
        }
        // The same path check guards requests from either side. On a client, an upload notice is
        // also posted to chat.
        if (Network.isClient)
        {
            this.GetComponent<Chat>().AddMessage(Lang.S(Lang.V.Uploadfile) + ":" + MD5Helper.Instance().GetShortName(file), Color.white);
        }
        this. TransferFile(infor.sender, file);
    }

    public void TransferFile(NetworkPlayer player, string filename)
    {
        print("TransferFile:" + filename);
        FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read);
        byte[] buffs = new byte[fs.Length];
        fs.Read(buffs, 0, (int)fs.Length);
        fs.Close();

        MemoryStream stream = new MemoryStream();
        BZip2OutputStream zipStream = new BZip2OutputStream(stream);
        zipStream.Write(buffs, 0, buffs.Length);
        // Closing the BZip2 stream completes the compressed data. MemoryStream.ToArray still
        // returns the bytes after the stream is closed.
        zipStream.Close();
        byte[] arr = stream.ToArray();
        stream.Close();

        string base64 = System.Convert.ToBase64String(arr, 0, arr.Length);
        // The header carries the uncompressed length and the base64 length. It goes out before any
        // chunk because the receiver detects completion by comparing against len.
        this.networkView.RPC("RPCSendFileInfor", player, filename,buffs.Length,base64.Length);


        int remainLen = base64.Length;
        while(remainLen > 0)
        {
            // Chunks are cut from the front of the string. For example, 2500 characters go out as
            // 1024, 1024 and 452.
            int realLen = remainLen < blocklength ? remainLen : blocklength;
            this.networkView.RPC("RPCSendFileContent", player, filename, base64.Substring(base64.Length - remainLen, realLen));
            remainLen -= realLen;
        }
    }
    [RPC]
    void RPCSendFileInfor(string filename,int orilen, int len)
    {
        print("SendFileInfor:" + filename + "orilen=" + orilen + "len=" + len);
        // The entry must already exist from WantFile or WantFileFromHost. An unrequested filename
        // throws KeyNotFoundException.
        RecvFileInfor infor = this.recvFiles[filename];
        infor.len = len;
        infor.orilen = orilen;

    }
    [RPC]
    void RPCSendFileContent(string filename, string block,NetworkMessageInfo infor)
    {
        RecvFileInfor recvInfor = this.recvFiles[filename];
        recvInfor.base64 += block;
        // The file completes when the accumulated text reaches the announced length. For example,
        // with len 2500 this happens after the third chunk (1024 + 1024 + 452).
        if (recvInfor.base64.Length >= recvInfor.len)
        {
            byte[] result = System.Convert.FromBase64String(recvInfor.base64);
            MemoryStream stream = new MemoryStream(result);
            BZip2InputStream zipStream = new BZip2InputStream(stream);
            byte[] arr = new byte[recvInfor.orilen];
            zipStream.Read(arr, 0, arr.Length);
            zipStream.Close();
            stream.Close();

            FileStream fs = new FileStream(filename, FileMode.Create, FileAccess.Write);
            fs.Write(arr, 0, arr.Length);
            fs.Close();
            // The entry is removed before the callback so that RequestNextFile, via WantFile, can
            // add new entries, including one for the same name.
            this.recvFiles.Remove(filename);
            recvInfor.cb(infor.sender);
        }
    }
}
