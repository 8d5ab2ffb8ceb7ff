// Stand-in for the SmartFox 2X client's data objects (Sfs2X.Entities.Data): a keyed bag of typed
// values that travels between the client and the game server stand-in (binary form: Sfs2X/Wire.cs).
using System.Collections.Generic;
using System.Reflection;
using Sfs2X.Util;

namespace Sfs2X.Entities.Data
{
    public interface ISFSObject
    {
        bool ContainsKey(string key);
        void PutBool(string key, bool value);
        void PutShort(string key, short value);
        void PutInt(string key, int value);
        void PutUtfString(string key, string value);
        void PutByteArray(string key, ByteArray value);
        void PutSFSObject(string key, ISFSObject value);
        void PutClass(string key, object value);
        bool GetBool(string key);
        short GetShort(string key);
        int GetInt(string key);
        string GetUtfString(string key);
        ByteArray GetByteArray(string key);
        ISFSObject GetSFSObject(string key);
    }

    public class SFSObject : ISFSObject
    {
        // Insertion order is kept, so an object encodes the same way each time.
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();

        public bool ContainsKey(string key) { return Values.ContainsKey(key); }

        public void PutBool(string key, bool value) { Values[key] = value; }
        public void PutShort(string key, short value) { Values[key] = value; }
        public void PutInt(string key, int value) { Values[key] = value; }
        public void PutUtfString(string key, string value) { Values[key] = value; }
        public void PutByteArray(string key, ByteArray value) { Values[key] = value; }
        public void PutSFSObject(string key, ISFSObject value) { Values[key] = value; }

        /// <summary>
        /// Puts an instance of a class as an object holding its class name under "$C" and its
        /// public fields and properties of the kinds an SFSObject holds (others are left out).
        /// </summary>
        public void PutClass(string key, object value)
        {
            SFSObject obj = new SFSObject();
            obj.PutUtfString("$C", value.GetType().FullName);
            foreach (MemberInfo m in value.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                object v;
                if (m is FieldInfo f)
                    v = f.GetValue(value);
                else if (m is PropertyInfo p && p.CanRead && p.GetIndexParameters().Length == 0)
                    v = p.GetValue(value);
                else
                    continue;
                if (v is byte[] bytes)
                    v = new ByteArray(bytes);
                if (v == null || Wire.IsWritable(v))
                    obj.Values[m.Name] = v;
            }
            Values[key] = obj;
        }

        public bool GetBool(string key) { return Get<bool>(key); }
        public short GetShort(string key) { return Get<short>(key); }
        public int GetInt(string key) { return Get<int>(key); }
        public string GetUtfString(string key) { return Get<string>(key); }
        public ByteArray GetByteArray(string key) { return Get<ByteArray>(key); }
        public ISFSObject GetSFSObject(string key) { return Get<ISFSObject>(key); }

        // A missing key or a null value reads as the type's default.
        private T Get<T>(string key)
        {
            return Values.TryGetValue(key, out object v) && v != null ? (T)v : default(T);
        }
    }
}
