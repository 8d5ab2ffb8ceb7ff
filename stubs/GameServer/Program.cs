// Stand-in for the game's server (CDN, lobby balancer, SmartFox zone): a plain program on 127.0.0.1.
namespace GameServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            return 0;
        }
    }
}
