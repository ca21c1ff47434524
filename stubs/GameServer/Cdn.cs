// Stands in for the game's CDN: an HTTP server on 127.0.0.1 serving text files by URL path (the query is
// ignored; other paths get 404) and recording the paths asked for. ServeLists fills it with the lists the
// launcher downloads, in the tab-separated form their readers take (column names, a description row, then the
// rows), naming this stand-in's servers.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class Cdn : IDisposable
    {
        // The server-list rows' ids: a PRIVORA id in 30000..40000 takes the game server named by signToken.
        public const int KofServerId = 1, PrivoraServerId = 30001;

        // The error codes the stand-in answers with, and their texts in the status lists it serves (the codes
        // the game ships in its own status table first).
        public const int NameTaken = 1101, WrongPassword = 1102, WrongSmsCode = 1103, NoAccount = 1104, NotSignedIn = 604,
            ClubNameTaken = 1105, NotEnoughMoney = 1201, NotEnoughDiamond = 1202, NotEnoughEnergy = 1203, NotDone = 1204, BadCode = 1205;
        static readonly string[] StatusRows =
        {
            "300\t连接超时", "410\t游戏版本已更新，请下载最新版本", "475\t请求失败，请重试", "476\t消息发送失败，请重试",
            "478\t无法获取服务器信息，请检查网络", "603\t账号已在其他设备登录", "604\t登录已失效，请重新登录",
            NameTaken + "\t用户名已被注册", WrongPassword + "\t用户名或密码错误", WrongSmsCode + "\t验证码错误",
            NoAccount + "\t账号不存在", ClubNameTaken + "\t俱乐部名称已被使用", NotEnoughMoney + "\t金币不足",
            NotEnoughDiamond + "\t钻石不足", NotEnoughEnergy + "\t体力不足", NotDone + "\t任务未完成", BadCode + "\t兑换码无效或已使用",
        };

        readonly TcpListener listener_;
        public readonly ConcurrentDictionary<string, string> Files = new ConcurrentDictionary<string, string>();
        public readonly ConcurrentQueue<string> Requested = new ConcurrentQueue<string>();
        public int Port { get; }

        public Cdn(int port)
        {
            listener_ = new TcpListener(IPAddress.Loopback, port);
            listener_.Start();
            Port = ((IPEndPoint)listener_.LocalEndpoint).Port;
            new Thread(serve) { IsBackground = true }.Start();
        }

        // Makes the CDN unreachable (connections are refused from now on).
        public void Dispose() { listener_.Stop(); }

        void serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener_.AcceptTcpClient(); }
                catch (Exception) { return; }
                Task.Run(() => answer(client));
            }
        }

        void answer(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine();
                    while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                    if (requestLine == null) return;
                    string path = requestLine.Split(' ')[1].Split('?')[0];
                    Requested.Enqueue(path);
                    bool found = Files.TryGetValue(path, out string body);
                    byte[] bytes = Encoding.UTF8.GetBytes(found ? body : "");
                    stream.Write(Encoding.ASCII.GetBytes((found ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found") +
                        "\r\nContent-Type: text/plain; charset=utf-8\r\nContent-Length: " + bytes.Length + "\r\nConnection: close\r\n\r\n"));
                    stream.Write(bytes);
                }
                catch (IOException) { }   // the client went away
            }
        }

        // The mode a first start (no login saved on the player's machine) goes to: the open state's LegalState 1
        // (UnLegal) sends it to the KOF mode, 0 to the PRIVORA mode.
        public void SendFirstStartTo(string launcher, CMServerType mode)
        {
            Files["/" + launcher + "/OpenState.txt"] = Table("FestivalOpenState\tLogGuiYin\tLegalState", "0\t0\t" + (mode == CMServerType.KOF ? 1 : 0));
        }

        // A list as the game reads it: column names, a description row, then the data rows (tab-separated).
        public static string Table(string columns, params string[] rows)
        {
            var text = new StringBuilder(columns + "\n" + columns + "\n");
            foreach (string row in rows) text.Append(row).Append('\n');
            return text.ToString();
        }

        // The launcher's lists under the folders KOFGameConfig names (channelType, kofChannelType,
        // privoraChannelType): every server row on 127.0.0.1 with debug 0 (sockets), state 1 (open).
        public void ServeLists(string launcher, string kof, string privora, int accountPort, int kofPort, int privoraPort)
        {
            const string servers = "id\tname\tenName\tstate\thost\tport\tserverType\tdebug\tmeno\tenMemo\tdistrict";
            Files["/" + launcher + "/AccountServerList.txt"] = Table(servers, "1\t账号服务器\tAccount\t1\t127.0.0.1\t" + accountPort + "\t0\t0\t\t\t1");
            Files["/" + kof + "/KOFServerList.txt"] = Table(servers, KofServerId + "\t本地一服\tLocal 1\t1\t127.0.0.1\t" + kofPort + "\t0\t0\t\t\t1");
            Files["/" + privora + "/PRIVORAServerList.txt"] = Table(servers, PrivoraServerId + "\t本地PRIVORA\tLocal PRIVORA\t1\t127.0.0.1\t" + privoraPort + "\t1\t0\t\t\t2");
            Files["/" + launcher + "/ServerListArea.txt"] = Table("id\tname\tenName\tisOpen\tisPRIVORA", "2\tPRIVORA\tPRIVORA\t1\t1", "1\t本地\tLocal\t1\t0");
            // No version newer than the shipped VersionConfig (1.0.0.0): nothing to download.
            Files["/" + launcher + "/Version.txt"] = Table("majorVer\tminorVer\tcodeVer\tresVer\thost\tiosCDN", "1\t0\t0\t0\t127.0.0.1\t");
            SendFirstStartTo(launcher, CMServerType.PRIVORA);
            Files["/" + launcher + "/PRIVORAOpenState.txt"] = Table("ActivityOpenState", "0");
            Files["/" + launcher + "/KOFStatusCode.txt"] = Table("id\tmessage", StatusRows);
            Files["/" + launcher + "/PRIVORAStatusCode.txt"] = Table("id\tmessage", StatusRows);
            Files["/" + launcher + "/ActivitiesGoto.txt"] = Table("gotoClassName\tisActive\tlevel\tindex\tgotoswitch");
            Files["/" + launcher + "/PRIVORAActivitiesGoto.txt"] = Table("index\timage");
            Files["/" + launcher + "/PushList.txt"] = Table("message\ttime\tisOpen\tendTime");
            Files["/" + launcher + "/PRIVORAPushList.txt"] = Table("message\ttime\tisOpen\tendTime");
            Files["/" + launcher + "/Notice.txt"] = Table("id\ttitle\tmemo\tenMemo",
                "1\t本地服务器\t这是本机的游戏服务器替身：账号、俱乐部和比赛都保存在它的数据文件夹里，不会付款。\tThis is the local game-server stand-in: accounts, clubs and matches are kept in its data folder; nothing is ever paid.");
        }
    }
}
