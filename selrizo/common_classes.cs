// Messages and codes of the common protocol that the client, SFSSerializer and the server use and no other file defines.
// Field numbers follow the order in which the code uses the fields.
namespace common
{
    /// <summary>
    /// Pairs an AuthType with a token string; LoginRequest carries one as its optional field 2, and
    /// the ProtoContract name, not the C# type name, is the message name protobuf-net uses for it.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AuthToken")]
    public class AuthToken : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Plain backing field with no check in either accessor, so any AuthType value, including
        /// one the enum does not define, can be set and sent.
        /// </summary>
        private AuthType _type;
        /// <summary>
        /// TwosComplement writes the enum's numeric value as a plain varint, and IsRequired makes
        /// protobuf-net write the field even when it holds the default 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AuthType type
        {
          get { return _type; }
          set { _type = value; }
        }

        private string _token;
        /// <summary>
        /// The default format sends the string as length-prefixed UTF-8; for example, "ab" goes out
        /// as the field key, a length of 2, then two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string token
        {
          get { return _token; }
          set { _token = value; }
        }

        /// <summary>
        /// Keeps fields that this class does not know, met while deserializing, so that
        /// protobuf-net can write them back out; it stays null until a call asks for it with
        /// createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, so the extension store is reached only through
        /// IExtensible; Extensible.GetExtensionObject fills the ref field on demand, and every
        /// message class in this namespace repeats this pattern.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps one bool so it can travel as a message of its own; because the field is required,
    /// false is written too rather than left out.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Bool")]
    public class Bool : global::ProtoBuf.IExtensible
    {
        private bool _value;
        /// <summary>
        /// With the default format a bool goes out as a varint of 0 or 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool value
        {
          get { return _value; }
          set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has no fields, so its encoding is empty unless unknown fields were kept in its extension
    /// object; JoinZoneEvent, NullDTO and UpdateConfigEvent are built the same way.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Constants")]
    public class Constants : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Inside namespace common this class hides System.Int32, so a bare Int32 written in this
    /// namespace means this wrapper, while the int keyword still means System.Int32.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Int32")]
    public class Int32 : global::ProtoBuf.IExtensible
    {
        private int _value;
        /// <summary>
        /// TwosComplement is a plain varint, not zigzag: 1 takes one byte, but any negative value,
        /// such as -1, is sign-extended to 64 bits and takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int value
        {
          get { return _value; }
          set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Like Int32, this wrapper hides System.Int64 inside namespace common.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Int64")]
    public class Int64 : global::ProtoBuf.IExtensible
    {
        private long _value;
        /// <summary>
        /// As with Int32, values up to 127 fit in one byte, while every negative value costs ten
        /// under TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long value
        {
          get { return _value; }
          set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"JoinZoneEvent")]
    public class JoinZoneEvent : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"KickEvent")]
    public class KickEvent : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No check in the accessors, so any integer cast to KickReason is stored and written as
        /// its number.
        /// </summary>
        private KickReason _reason;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"reason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public KickReason reason
        {
          get { return _reason; }
          set { _reason = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// version is required and token is optional, so a request can be built and sent with no token
    /// at all.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"LoginRequest")]
    public class LoginRequest : global::ProtoBuf.IExtensible
    {
        private int _version;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int version
        {
          get { return _version; }
          set { _version = value; }
        }

        /// <summary>
        /// The null initializer matches the DefaultValue(null) attribute: a message read without
        /// field 2 leaves token null, and a null token is not written.
        /// </summary>
        private AuthToken _token = null;
        /// <summary>
        /// The default format for a nested message writes the AuthToken as a length-prefixed
        /// sub-message under field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AuthToken token
        {
          get { return _token; }
          set { _token = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"NullDTO")]
    public class NullDTO : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries two separate Timestamp messages rather than bare longs, so each is nested as its own
    /// length-prefixed sub-message that holds its value under field 1.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PingResponse")]
    public class PingResponse : global::ProtoBuf.IExtensible
    {
        private Timestamp _clientTimestamp;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"clientTimestamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Timestamp clientTimestamp
        {
          get { return _clientTimestamp; }
          set { _clientTimestamp = value; }
        }

        private Timestamp _serverTimestamp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"serverTimestamp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Timestamp serverTimestamp
        {
          get { return _serverTimestamp; }
          set { _serverTimestamp = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Each ProtoEnum value equals the C# value, so the number on the wire and the cast integer
    /// agree; Ok is 0 and is therefore also what an unassigned field of this type holds.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"RequestErrorCode")]
    public enum RequestErrorCode
    {
        [global::ProtoBuf.ProtoEnum(Name = @"Ok", Value = 0)]
        Ok = 0,
        [global::ProtoBuf.ProtoEnum(Name = @"VERSION_ERROR", Value = 1)]
        VERSION_ERROR = 1,
        [global::ProtoBuf.ProtoEnum(Name = @"PASS_ERROR", Value = 2)]
        PASS_ERROR = 2,
        [global::ProtoBuf.ProtoEnum(Name = @"SECURITY_ERROR", Value = 3)]
        SECURITY_ERROR = 3,
        [global::ProtoBuf.ProtoEnum(Name = @"SESSION_LOGIN_ERROR", Value = 4)]
        SESSION_LOGIN_ERROR = 4,
        [global::ProtoBuf.ProtoEnum(Name = @"PLAYER_LOGIN_ERROR", Value = 5)]
        PLAYER_LOGIN_ERROR = 5
    }

    /// <summary>
    /// Wraps one required string.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Str")]
    public class Str : global::ProtoBuf.IExtensible
    {
        private string _value;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
          get { return _value; }
          set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds a single long under field 1, encoded as a plain varint like Int64.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Timestamp")]
    public class Timestamp : global::ProtoBuf.IExtensible
    {
        private long _value;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long value
        {
          get { return _value; }
          set { _value = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"UpdateConfigEvent")]
    public class UpdateConfigEvent : global::ProtoBuf.IExtensible
    {
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
