// Stand-in for the SmartFox 2X client's utility types (Sfs2X.Util): the byte buffer that carries
// binary values in an SFSObject, and the client settings read by SmartFox.LoadConfig.
namespace Sfs2X.Util
{
    public class ByteArray
    {
        public ByteArray(byte[] bytes) { Bytes = bytes; }

        public byte[] Bytes { get; private set; }
    }

    /// <summary>Where to connect: host, TCP port and the zone to log in to.</summary>
    public class ConfigData
    {
        public string Host = "127.0.0.1";
        public int Port = 9933;
        public string Zone;
    }
}
