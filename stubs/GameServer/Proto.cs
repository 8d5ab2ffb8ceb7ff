// Part of the game server stand-in: the envelope of an extension message as the client's
// SFSProtocol reads it: the protobuf message as bytes under "b", a response's error code under "c"
// (common.RequestErrorCode or a game error number; none means Ok) and its text under "m". The bytes
// are written and read with the client's own SFSSerializer.
using System;
using System.IO;
using Sfs2X.Entities.Data;
using Sfs2X.Util;

namespace GameServer
{
    public static class Proto
    {
        public const string DataKey = "b", CodeKey = "c", MessageKey = "m";

        public static SFSObject Pack(object message)
        {
            SFSObject obj = new SFSObject();
            using (MemoryStream ms = new MemoryStream())
            {
                new SFSSerializer().Serialize(ms, message);
                obj.PutByteArray(DataKey, new ByteArray(ms.ToArray()));
            }
            return obj;
        }

        public static SFSObject Error(int code, string message)
        {
            SFSObject obj = new SFSObject();
            obj.PutInt(CodeKey, code);
            obj.PutUtfString(MessageKey, message);
            return obj;
        }

        /// <summary>The message of type <paramref name="type"/> under "b"; null when there is none.</summary>
        public static object Unpack(ISFSObject obj, Type type)
        {
            ByteArray bytes = obj == null ? null : obj.GetByteArray(DataKey);
            if (bytes == null)
                return null;
            using (MemoryStream ms = new MemoryStream(bytes.Bytes))
                return new SFSSerializer().Deserialize(ms, null, type);
        }

        public static T Unpack<T>(ISFSObject obj) where T : class
        {
            return (T)Unpack(obj, typeof(T));
        }
    }
}
