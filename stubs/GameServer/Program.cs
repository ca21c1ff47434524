// Stands in for the game's servers beside the program: starts the StandIn on the ports the shipped
// KOFGameConfig (CDN 127.0.0.1:18080) and the served server lists name, with its data folder (default: data/
// beside this program; --data DIR for another) and the mode a first start goes to (--first KOF or PRIVORA, the
// default), and runs until it is stopped.
using System;
using System.IO;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public const int CdnPort = 18080, AccountPort = 13010, KofPort = 13020, PrivoraPort = 13030;

        public static int Main(string[] args)
        {
            string data = Path.Combine(AppContext.BaseDirectory, "data");
            CMServerType first = CMServerType.PRIVORA;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--data" && i + 1 < args.Length) data = Path.GetFullPath(args[++i]);
                else if (args[i] == "--first" && i + 1 < args.Length && Enum.TryParse(args[i + 1], true, out CMServerType mode)) { first = mode; i++; }
                else
                {
                    Console.Error.WriteLine("usage: GameServer [--data DIR] [--first KOF|PRIVORA]");
                    return 2;
                }
            }
            using (var standIn = new StandIn(data, CdnPort, AccountPort, KofPort, PrivoraPort))
            {
                standIn.Cdn.SendFirstStartTo("windows", first);
                Console.WriteLine("Game server stand-in on 127.0.0.1: CDN http :" + standIn.Cdn.Port + ", account :" + standIn.Account.Port +
                    ", KOF :" + standIn.Kof.Port + ", PRIVORA :" + standIn.Privora.Port + "; data in " + data + "; a first start goes to " + first);
                var stop = new ManualResetEventSlim();
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                AppDomain.CurrentDomain.ProcessExit += (s, e) => stop.Set();
                stop.Wait();
            }
            return 0;
        }
    }
}
