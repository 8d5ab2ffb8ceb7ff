// Stand-in for the game's server (CDN, lobby balancer, SmartFox zone): a plain program on 127.0.0.1.
using System;
using System.Threading;

namespace GameServer
{
    public static class Program
    {
        /// <summary>Arguments: the SmartFox TCP port (9933 by default).</summary>
        public static int Main(string[] args)
        {
            SfsServer sfs = new SfsServer(args.Length > 0 ? int.Parse(args[0]) : 9933);
            sfs.Start();
            Console.WriteLine("SmartFox zone on 127.0.0.1:" + sfs.Port);
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
