// Wire format of the SmartFox 2X stand-in (stubs/Plugins/Sfs2X), shared by the client (SmartFox)
// and the game server stand-in (stubs/GameServer). It is this project's own format.
//
// TCP on 127.0.0.1. Each message is a frame: a 4-byte big-endian length N, then N bytes holding one
// SFSObject in the binary form below. Every message object has the string "c" naming its kind:
//   server -> client  "hs"     on accept: tk (string session token). The client raises CONNECTION.
//   client -> server  "login"  zn (zone), un (user name), pw (password), p (object, optional)
//   server -> client  "login"  ok true: id (int user id), un (string), zn (string), p (object, optional)
//                              ok false: ec (short error code), em (string error message)
//   client -> server  "join"   rn (room name)
//   server -> client  "join"   ok true: rid (int), rn (string); ok false: ec, em
//   client -> server  "pubmsg" m (string), to the room last joined
//   server -> client  "pubmsg" rid, rn, uid, un, m: a public message in a room (sender included)
//   client -> server  "ext"    cmd (string), p (object): an extension request
//   server -> client  "ext"    cmd (string), p (object): an extension response or a push
// Closing the socket ends the session; the client raises CONNECTION_LOST.
//
// SFSObject binary form (big-endian): a 2-byte entry count, then per entry the key (2-byte length
// and UTF-8 bytes), a type byte and the value:
//   0 null (no value), 1 bool (1 byte), 3 short (2), 4 int (4), 5 long (8), 6 float (4),
//   7 double (8), 8 string (4-byte length, UTF-8 bytes), 9 byte array (4-byte length, bytes),
//   10 object (nested, same form). PutClass travels as an object (see SFSObject.PutClass).
using System;
using System.Buffers.Binary;
using System.IO;
using System.Text;
using Sfs2X.Entities.Data;

namespace Sfs2X.Util
{
    public static class Wire
    {
        public const string Handshake = "hs", Login = "login", JoinRoom = "join", PublicMessage = "pubmsg", Extension = "ext";

        /// <summary>Writes one frame holding <paramref name="message"/>.</summary>
        public static void Write(Stream stream, ISFSObject message)
        {
            MemoryStream body = new MemoryStream();
            WriteObject(new BinaryWriter(body), (SFSObject)message);
            byte[] frame = new byte[4 + body.Length];
            BinaryPrimitives.WriteInt32BigEndian(frame, (int)body.Length);
            body.Position = 0;
            body.Read(frame, 4, (int)body.Length);
            stream.Write(frame, 0, frame.Length);
            stream.Flush();
        }

        /// <summary>Reads one frame; null when the stream ends.</summary>
        public static SFSObject Read(Stream stream)
        {
            byte[] head = ReadExactly(stream, 4);
            if (head == null)
                return null;
            byte[] body = ReadExactly(stream, BinaryPrimitives.ReadInt32BigEndian(head));
            if (body == null)
                return null;
            return ReadObject(new BinaryReader(new MemoryStream(body)));
        }

        internal static bool IsWritable(object v)
        {
            return v is bool || v is short || v is int || v is long || v is float || v is double
                || v is string || v is ByteArray || v is SFSObject;
        }

        private static byte[] ReadExactly(Stream stream, int count)
        {
            byte[] buffer = new byte[count];
            for (int read = 0; read < count; )
            {
                int n = stream.Read(buffer, read, count - read);
                if (n <= 0)
                    return null;
                read += n;
            }
            return buffer;
        }

        private static void WriteObject(BinaryWriter w, SFSObject obj)
        {
            WriteShort(w, (short)obj.Values.Count);
            foreach (var entry in obj.Values)
            {
                byte[] key = Encoding.UTF8.GetBytes(entry.Key);
                WriteShort(w, (short)key.Length);
                w.Write(key);
                WriteValue(w, entry.Value);
            }
        }

        private static void WriteValue(BinaryWriter w, object v)
        {
            Span<byte> b = stackalloc byte[8];
            switch (v)
            {
                case null: w.Write((byte)0); break;
                case bool x: w.Write((byte)1); w.Write(x); break;
                case short x: w.Write((byte)3); WriteShort(w, x); break;
                case int x: w.Write((byte)4); BinaryPrimitives.WriteInt32BigEndian(b, x); w.Write(b.Slice(0, 4)); break;
                case long x: w.Write((byte)5); BinaryPrimitives.WriteInt64BigEndian(b, x); w.Write(b); break;
                case float x: w.Write((byte)6); BinaryPrimitives.WriteSingleBigEndian(b, x); w.Write(b.Slice(0, 4)); break;
                case double x: w.Write((byte)7); BinaryPrimitives.WriteDoubleBigEndian(b, x); w.Write(b); break;
                case string x: w.Write((byte)8); WriteBytes(w, Encoding.UTF8.GetBytes(x)); break;
                case ByteArray x: w.Write((byte)9); WriteBytes(w, x.Bytes); break;
                case SFSObject x: w.Write((byte)10); WriteObject(w, x); break;
                default: throw new ArgumentException("An SFSObject cannot hold a " + v.GetType());
            }
        }

        private static void WriteShort(BinaryWriter w, short x)
        {
            Span<byte> b = stackalloc byte[2];
            BinaryPrimitives.WriteInt16BigEndian(b, x);
            w.Write(b);
        }

        private static void WriteBytes(BinaryWriter w, byte[] bytes)
        {
            Span<byte> b = stackalloc byte[4];
            BinaryPrimitives.WriteInt32BigEndian(b, bytes.Length);
            w.Write(b);
            w.Write(bytes);
        }

        private static SFSObject ReadObject(BinaryReader r)
        {
            SFSObject obj = new SFSObject();
            for (int count = BinaryPrimitives.ReadInt16BigEndian(r.ReadBytes(2)); count > 0; count--)
            {
                string key = Encoding.UTF8.GetString(r.ReadBytes(BinaryPrimitives.ReadInt16BigEndian(r.ReadBytes(2))));
                obj.Values[key] = ReadValue(r);
            }
            return obj;
        }

        private static object ReadValue(BinaryReader r)
        {
            byte type = r.ReadByte();
            switch (type)
            {
                case 0: return null;
                case 1: return r.ReadBoolean();
                case 3: return BinaryPrimitives.ReadInt16BigEndian(r.ReadBytes(2));
                case 4: return BinaryPrimitives.ReadInt32BigEndian(r.ReadBytes(4));
                case 5: return BinaryPrimitives.ReadInt64BigEndian(r.ReadBytes(8));
                case 6: return BinaryPrimitives.ReadSingleBigEndian(r.ReadBytes(4));
                case 7: return BinaryPrimitives.ReadDoubleBigEndian(r.ReadBytes(8));
                case 8: return Encoding.UTF8.GetString(ReadBytes(r));
                case 9: return new ByteArray(ReadBytes(r));
                case 10: return ReadObject(r);
                default: throw new InvalidDataException("Unknown SFSObject value type " + type);
            }
        }

        private static byte[] ReadBytes(BinaryReader r)
        {
            return r.ReadBytes(BinaryPrimitives.ReadInt32BigEndian(r.ReadBytes(4)));
        }
    }
}
