using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;

// The boot tests' CDN: an HTTP server on 127.0.0.1 (ephemeral port) serving the text files it is given by URL path
// (the query is ignored; others get 404), recording the paths asked for.
sealed class BootCdn : IDisposable
{
    readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
    public readonly ConcurrentDictionary<string, string> Files = new ConcurrentDictionary<string, string>();
    public readonly ConcurrentQueue<string> Requested = new ConcurrentQueue<string>();
    public int Port { get; }
    readonly string shipped = EngineHost.ResourcesPath;
    string copy;

    public BootCdn()
    {
        listener.Start();
        Port = ((IPEndPoint)listener.LocalEndpoint).Port;
        new Thread(Serve) { IsBackground = true }.Start();
    }

    void Serve()
    {
        while (true)
        {
            TcpClient client;
            try { client = listener.AcceptTcpClient(); }
            catch (Exception) { return; }
            using (client)
            {
                NetworkStream stream = client.GetStream();
                var reader = new StreamReader(stream, Encoding.ASCII);
                string requestLine = reader.ReadLine();
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                if (requestLine == null) continue;
                string path = requestLine.Split(' ')[1].Split('?')[0];
                Requested.Enqueue(path);
                string body;
                bool found = Files.TryGetValue(path, out body);
                byte[] bytes = Encoding.UTF8.GetBytes(found ? body : "");
                stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
                    "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n"));
                stream.Write(bytes);
            }
        }
    }

    // Makes the CDN unreachable (connections are refused from now on).
    public void Dispose() { listener.Stop(); }

    // The game reads its CDN host from the KOFGameConfig table (http://{serverHost}/{channelType}/...): a copy of the
    // shipped Resources whose table (DES-encrypted as the game reads it) names this server and the list folders
    // "launcher", "kof" and "privora", until RestoreGameConfig.
    public void PointGameConfigHere()
    {
        copy = Path.Combine(Path.GetTempPath(), "boot-resources-" + Environment.ProcessId + "-" + Port);
        foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(copy, Path.GetRelativePath(shipped, f));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            File.Copy(f, target, true);
        }
        File.WriteAllText(Path.Combine(copy, "CMData", "CMConfig", "KOFGameConfig.txt"), CCComTools.EncryptDES(
            "serverHost\tchannelType\tkofChannelType\tprivoraChannelType\tchannelId\tcheckPoint\n-\t-\t-\t-\t-\t-\n" +
            "127.0.0.1:" + Port + "\tlauncher\tkof\tprivora\t1\t\n"));
        EngineHost.ResourcesPath = copy;
        CMTableReader.ReleaseAllCache();
    }

    public void RestoreGameConfig()
    {
        EngineHost.ResourcesPath = shipped;
        CMTableReader.ReleaseAllCache();
        if (copy != null) Directory.Delete(copy, true);
    }

    // A CDN list as the game reads it: column names, a description row, then the data rows (tab-separated).
    public static string Table(string columns, params string[] rows)
    {
        return columns + "\n" + columns + "\n" + string.Join("\n", rows) + "\n";
    }
}
