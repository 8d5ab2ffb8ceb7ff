// Part of the game server stand-in: starts and stops its HTTP side (HttpServer), its SmartFox side
// (SfsServer) and the game's zone extension (GameService) together. Tests start it in-process with
// GameServerHost.Start() on free ports and Stop() it.
using System;
using System.IO;

namespace GameServer
{
    public class GameServerHost
    {
        private GameServerHost() { }

        public HttpServer Http { get; private set; }
        public SfsServer Sfs { get; private set; }
        public GameService Game { get; private set; }
        public int HttpPort { get { return Http.Port; } }
        public int SfsPort { get { return Sfs.Port; } }

        /// <summary>
        /// Starts the server on 127.0.0.1 (port 0: a free port), serving <paramref name="assetsRoot"/>
        /// (by default the client's Mobile11x11/Assets, found above the working or program folder).
        /// </summary>
        public static GameServerHost Start(int httpPort = 0, int sfsPort = 0, string assetsRoot = null)
        {
            assetsRoot = assetsRoot ?? FindAssets();
            GameServerHost host = new GameServerHost();
            host.Sfs = new SfsServer(sfsPort);
            host.Game = new GameService(host.Sfs, new GameData(assetsRoot));
            host.Sfs.Start();
            host.Http = new HttpServer(assetsRoot, httpPort, () => host.Sfs.Port);
            host.Http.Start();
            return host;
        }

        public void Stop()
        {
            Http.Stop();
            Sfs.Stop();
        }

        /// <summary>Kicks the user of a login (device id) off the server; false when not online.</summary>
        public bool Kick(string login, common.KickReason reason)
        {
            Account a = Game.Find(login);
            Session session = a == null ? null : a.Session;
            if (session == null)
                return false;
            Game.Kick(session, reason);
            return true;
        }

        public static string FindAssets()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    string assets = Path.Combine(d.FullName, "Mobile11x11", "Assets");
                    if (Directory.Exists(assets))
                        return assets;
                }
            throw new DirectoryNotFoundException("Mobile11x11/Assets not found above " + Directory.GetCurrentDirectory());
        }
    }
}
