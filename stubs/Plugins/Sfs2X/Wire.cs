// Wire format of the SmartFox 2X stand-in (stubs/Plugins/Sfs2X), shared by the client (SmartFox)
// and the game server stand-in (stubs/GameServer). It is this project's own format.
//
// TCP on 127.0.0.1. Each message is a frame: a 4-byte big-endian length N, then N bytes holding one
// SFSObject in the binary form below. Every message object has the string "c" naming its kind:
//   server -> client  "hs"     on accept: tk (string session token). The client raises CONNECTION.
//   client -> server  "login"  zn (zone), un (user name), pw (password), p (object, optional)
//   server -> client  "login"  ok true: un (user name), zn (zone), p (object, optional)
//                              ok false: ec (short error code), em (string error message)
//   client -> server  "join"   rn (room name)
//   server -> client  "join"   ok true: rn (room name); ok false: ec, em
//   client -> server  "pubmsg" m (string), to the room last joined
//   server -> client  "pubmsg" rn (room), un (sender), m: to everyone in the room, sender included
//   client -> server  "ext"    cmd (string), p (object): an extension request
//   server -> client  "ext"    cmd (string), p (object): an extension response or a push
// Closing the socket ends the session; the client raises CONNECTION_LOST.
//
// SFSObject binary form (big-endian): a 2-byte entry count, then per entry the key (2-byte length
// and UTF-8 bytes), a type byte and the value:
//   0 null (no value), 1 bool (1 byte), 2 short (2 bytes), 3 int (4 bytes), 4 string (4-byte length,
//   UTF-8 bytes), 5 byte array (4-byte length, bytes), 6 object (nested, same form). PutClass travels as an object (see SFSObject.PutClass).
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
            return v is bool || v is short || v is int || v is string || v is ByteArray || v is SFSObject;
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
            Span<byte> b = stackalloc byte[4];
            switch (v)
            {
                case null: w.Write((byte)0); break;
                case bool x: w.Write((byte)1); w.Write(x); break;
                case short x: w.Write((byte)2); WriteShort(w, x); break;
                case int x: w.Write((byte)3); BinaryPrimitives.WriteInt32BigEndian(b, x); w.Write(b); break;
                case string x: w.Write((byte)4); WriteBytes(w, Encoding.UTF8.GetBytes(x)); break;
                case ByteArray x: w.Write((byte)5); WriteBytes(w, x.Bytes); break;
                case SFSObject x: w.Write((byte)6); WriteObject(w, x); break;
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
                case 2: return BinaryPrimitives.ReadInt16BigEndian(r.ReadBytes(2));
                case 3: return BinaryPrimitives.ReadInt32BigEndian(r.ReadBytes(4));
                case 4: return Encoding.UTF8.GetString(ReadBytes(r));
                case 5: return new ByteArray(ReadBytes(r));
                case 6: return ReadObject(r);
                default: throw new InvalidDataException("Unknown SFSObject value type " + type);
            }
        }

        private static byte[] ReadBytes(BinaryReader r)
        {
            return r.ReadBytes(BinaryPrimitives.ReadInt32BigEndian(r.ReadBytes(4)));
        }
    }
}
