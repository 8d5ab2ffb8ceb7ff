// Stand-in for the game's server (CDN, lobby balancer, SmartFox zone): a plain program on 127.0.0.1.
// dotnet run --project stubs/GameServer -- [http-port] [sfs-port]   (8080 and 9933 by default)
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            GameServerHost host = GameServerHost.Start(
                args.Length > 0 ? int.Parse(args[0]) : HttpServer.DefaultPort,
                args.Length > 1 ? int.Parse(args[1]) : HttpServer.DefaultSfsPort);
            // A player's new club starts with the tutorial to pass; the tests' in-process server skips it unless asked.
            host.Game.NewClubsPassTutorial = false;
            Console.WriteLine("HTTP (CDN: /CDN/config.xml, balancer: /balancer) on http://127.0.0.1:" + host.HttpPort + "/");
            Console.WriteLine("SmartFox zone on 127.0.0.1:" + host.SfsPort);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
