// Stands in for the whole server side the game client talks to, on 127.0.0.1: the CDN (HTTP), the account
// server and the KOF and PRIVORA game servers (Pomelo), sharing one data folder. Port 0 takes a free port (the
// tests start it in-process so); Program starts it on the ports the shipped KOFGameConfig and the served server
// lists name. Requests are answered one at a time, and each is logged in one line.
using System;
using System.Threading.Tasks;

namespace GameServer
{
    public sealed class StandIn : IDisposable
    {
        public readonly Cdn Cdn;
        public readonly PomeloServer Account, Kof, Privora;
        public readonly Store Store;
        public Action<string> Log = Console.WriteLine;
        readonly object lock_ = new object();
        bool stopped_;

        // launcher, kof and privora are the CDN folders KOFGameConfig names (channelType, kofChannelType,
        // privoraChannelType).
        public StandIn(string dataFolder, int cdnPort = 0, int accountPort = 0, int kofPort = 0, int privoraPort = 0,
            string launcher = "windows", string kof = "kof", string privora = "privora")
        {
            GC.KeepAlive(Schema.Game);
            Store = new Store(dataFolder);
            var accounts = new AccountServer(this);
            var kofClubs = new ClubServer(this, Stack.Kof);
            var privoraClubs = new ClubServer(this, Stack.Privora);
            Account = new PomeloServer(accountPort, r => Serve("account", r, accounts.Handle));
            Kof = new PomeloServer(kofPort, r => Serve("kof", r, kofClubs.Handle));
            Privora = new PomeloServer(privoraPort, r => Serve("privora", r, privoraClubs.Handle));
            Cdn = new Cdn(cdnPort);
            Cdn.ServeLists(launcher, kof, privora, Account.Port, Kof.Port, Privora.Port);
        }

        SimpleJson.JsonObject Serve(string server, Request r, Func<Request, SimpleJson.JsonObject> handle)
        {
            lock (lock_)
            {
                SimpleJson.JsonObject reply;
                try { reply = handle(r); }
                catch (Exception e)
                {
                    Log(server + " " + r.Route + " failed: " + e);
                    reply = PomeloServer.Error(500);
                }
                Log(server + " " + r.Route + (reply.TryGetValue("code", out object code) && !Equals(code, 200) ? " -> " + code : ""));
                return reply;
            }
        }

        // Runs an action after a delay, in turn with the requests (pushes that follow a reply).
        public void Later(int milliseconds, Action action)
        {
            Task.Delay(milliseconds).ContinueWith(_ =>
            {
                lock (lock_)
                {
                    if (stopped_) return;
                    try { action(); }
                    catch (Exception e) { Log("push failed: " + e); }
                }
            });
        }

        public void Dispose()
        {
            lock (lock_) stopped_ = true;
            Cdn.Dispose();
            Account.Dispose();
            Kof.Dispose();
            Privora.Dispose();
        }
    }
}
