using System;
using System.Collections.Concurrent;
using System.IO;
using GameServer;
using UnityEngine;

// The boot tests' CDN: the game-server stand-in's CDN (GameServer.Cdn, an HTTP server on 127.0.0.1) on an
// ephemeral port, serving the text files it is given by URL path and recording the paths asked for.
sealed class BootCdn : IDisposable
{
    readonly Cdn cdn_ = new Cdn(0);
    public ConcurrentDictionary<string, string> Files { get { return cdn_.Files; } }
    public ConcurrentQueue<string> Requested { get { return cdn_.Requested; } }
    public int Port { get { return cdn_.Port; } }
    static readonly string shipped = EngineHost.ResourcesPath;
    static string copy;

    // Makes the CDN unreachable (connections are refused from now on).
    public void Dispose() { cdn_.Dispose(); }

    // The game reads its CDN host from the KOFGameConfig table (http://{serverHost}/{channelType}/...): a copy of the
    // shipped Resources whose table (DES-encrypted as the game reads it) names this server and the list folders
    // "launcher", "kof" and "privora", until RestoreGameConfig.
    public void PointGameConfigHere() { PointGameConfigAt(Port, "launcher"); }

    public static void PointGameConfigAt(int port, string launcher)
    {
        copy = Path.Combine(Path.GetTempPath(), "boot-resources-" + Environment.ProcessId + "-" + port);
        foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(copy, Path.GetRelativePath(shipped, f));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(f, target, true);
        }
        File.WriteAllText(Path.Combine(copy, "CMData", "CMConfig", "KOFGameConfig.txt"), CCComTools.EncryptDES(
            "serverHost\tchannelType\tkofChannelType\tprivoraChannelType\tchannelId\tcheckPoint\n-\t-\t-\t-\t-\t-\n" +
            "127.0.0.1:" + port + "\t" + launcher + "\tkof\tprivora\t1\t\n"));
        EngineHost.ResourcesPath = copy;
        CMTableReader.ReleaseAllCache();
    }

    public void RestoreGameConfig() { RestoreShippedConfig(); }

    public static void RestoreShippedConfig()
    {
        EngineHost.ResourcesPath = shipped;
        CMTableReader.ReleaseAllCache();
        if (copy != null && Directory.Exists(copy)) Directory.Delete(copy, true);
        copy = null;
    }

    // A CDN list as the game reads it: column names, a description row, then the data rows (tab-separated).
    public static string Table(string columns, params string[] rows) { return Cdn.Table(columns, rows); }
}
