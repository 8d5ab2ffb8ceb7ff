// Messages of the selrizo protocol that the client and SFSSerializer use and no other file defines.
// Field numbers are those SFSSerializer shows (PublicProfile, PurchaseKicker, PurchaseQuest, PurchaseSpecialist);
// elsewhere they follow the order in which the code uses the fields.
namespace selrizo
{
    /// <summary>
    /// Account holds one required string. Profile refers to it twice, through the optional
    /// primary_account and secondary_account, so a Profile can carry zero, one or two Account
    /// messages. The System.Serializable attribute is for .NET's own serializers; protobuf-net
    /// relies on ProtoContract and the member attributes.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Account")]
    public class Account : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The field has no initializer, so a new Account holds null here until a value is set or
        /// read. IsRequired on the attribute below makes protobuf-net write the field on every
        /// serialize instead of skipping a default. DataFormat.Default writes it as a
        /// length-prefixed UTF-8 string.
        /// </summary>
        private string _login;
        /// <summary>
        /// The wire format depends only on the number 1. The Name string is used for schema output,
        /// so the C# property could be renamed without changing the bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"login", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string login
        {
          get { return _login; }
          set { _login = value; }
        }

        /// <summary>
        /// Holds any wire field this contract does not declare. For an Account, a field numbered 2
        /// or higher is kept here on read and written back on the next serialize, so a
        /// read-modify-write round trip does not drop data the client does not understand.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface member, so it is reachable only through an IExtensible
        /// reference. protobuf-net's Extensible helper creates the backing store lazily, only when
        /// createIfMissing is true. A message that never carried unknown fields keeps
        /// extensionObject null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// ActivityInfo declares five required numeric fields and no nested messages. Every serialized
    /// instance therefore writes all five tags, even when every value is zero.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"ActivityInfo")]
    public class ActivityInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// TwosComplement writes the long as a plain varint. Small non-negative values stay short:
        /// 100 fits in one byte and 1,000,000 fits in three. Any negative value takes the full ten
        /// bytes.
        /// </summary>
        private long _active_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"active_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long active_time
        {
          get { return _active_time; }
          set { _active_time = value; }
        }

        /// <summary>
        /// The value is stored exactly as given. The setter applies no bounds and does not compare
        /// it with active_time, so the message can carry any pair of values.
        /// </summary>
        private long _all_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"all_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long all_time
        {
          get { return _all_time; }
          set { _all_time = value; }
        }

        /// <summary>
        /// This field is encoded the same way as the two longs above it. PublicProfile declares a
        /// field with the same name and encoding under field number 4, not 3, so the two messages
        /// are not interchangeable on the wire.
        /// </summary>
        private long _last_active_date;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"last_active_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long last_active_date
        {
          get { return _last_active_date; }
          set { _last_active_date = value; }
        }

        /// <summary>
        /// With TwosComplement an int is sign-extended to 64 bits before varint encoding. Values 0
        /// through 127 cost one byte, but a value of -1 would cost ten.
        /// </summary>
        private int _launches;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"launches", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int launches
        {
          get { return _launches; }
          set { _launches = value; }
        }

        /// <summary>
        /// The setter accepts any int, including zero and negatives. Because the field is required,
        /// zero is still written explicitly.
        /// </summary>
        private int _speed;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int speed
        {
          get { return _speed; }
          set { _speed = value; }
        }

        /// <summary>
        /// Fields numbered 6 and above, or any other undeclared number, arrive here on read and go
        /// back out on serialize.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Alliance combines scalar statistics with two nested messages: alliance_short is required and
    /// ads is optional. AllianceList repeats Alliance as list elements, and FullAllianceInfo embeds
    /// one as its required alliance field.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Alliance")]
    public class Alliance : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The property keeps the spelling aliance_id, which also serves as its wire name. Binary
        /// compatibility depends only on field number 1.
        /// </summary>
        private long _aliance_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"aliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long aliance_id
        {
          get { return _aliance_id; }
          set { _aliance_id = value; }
        }

        /// <summary>
        /// This is a required nested message with no initializer, so a newly constructed Alliance
        /// holds null here until one is assigned or read from the wire. When present it is written
        /// as a length-prefixed field-2 entry.
        /// </summary>
        private AllianceShort _alliance_short;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"alliance_short", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public AllianceShort alliance_short
        {
          get { return _alliance_short; }
          set { _alliance_short = value; }
        }

        /// <summary>
        /// country_id, level and members are plain ints, each written as its own required varint.
        /// Their setters store any value without range checks.
        /// </summary>
        private int _country_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int country_id
        {
          get { return _country_id; }
          set { _country_id = value; }
        }

        /// <summary>
        /// This long is stored and sent unchanged. The class does not interpret it or compare it
        /// with any other field.
        /// </summary>
        private long _creation_date;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"creation_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long creation_date
        {
          get { return _creation_date; }
          set { _creation_date = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        private int _members;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"members", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int members
        {
          get { return _members; }
          set { _members = value; }
        }

        /// <summary>
        /// place is a long, but points below is an int. Values above 2,147,483,647 therefore fit in
        /// place but not in points.
        /// </summary>
        private long _place;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"place", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long place
        {
          get { return _place; }
          set { _place = value; }
        }

        /// <summary>
        /// As an int with TwosComplement, a negative points value takes ten bytes on the wire,
        /// while values up to 127 take one.
        /// </summary>
        private int _points;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int points
        {
          get { return _points; }
          set { _points = value; }
        }

        /// <summary>
        /// This field is optional. When it is null it is omitted entirely. Reading a message
        /// without field 9 leaves the initializer's null in place, so callers need a null check
        /// before reading ads_date or ads_left_today through it.
        /// </summary>
        private AllianceAds _ads = null;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"ads", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AllianceAds ads
        {
          get { return _ads; }
          set { _ads = value; }
        }

        /// <summary>
        /// Undeclared fields of an Alliance, such as a field numbered 10, are kept here so they
        /// survive re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// AllianceAds carries two required numbers. Alliance refers to it only through its optional
    /// ads field.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AllianceAds")]
    public class AllianceAds : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This long is written as a varint. The type stores it unchanged and gives it no unit or
        /// meaning of its own.
        /// </summary>
        private long _ads_date;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"ads_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long ads_date
        {
          get { return _ads_date; }
          set { _ads_date = value; }
        }

        /// <summary>
        /// This is an int counter with no enforced range. A zero value is still sent, because the
        /// field is required.
        /// </summary>
        private int _ads_left_today;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ads_left_today", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ads_left_today
        {
          get { return _ads_left_today; }
          set { _ads_left_today = value; }
        }

        /// <summary>
        /// If AllianceAds is read from bytes that carry extra numbered fields, they are kept here
        /// and re-emitted.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// The five fields match AllianceMemberInfo's fields 1 to 5 in number, name and encoding. If
    /// AllianceMemberInfo bytes are read as this type, those five fields line up, and the
    /// member-only fields 6 to 11 land in the extension store.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AllianceAnticipantInfo")]
    public class AllianceAnticipantInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This long varint is written even when it is zero, because IsRequired is set.
        /// </summary>
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
          get { return _player_id; }
          set { _player_id = value; }
        }

        /// <summary>
        /// The string starts null with no initializer. It is written as length-prefixed UTF-8 under
        /// field 2.
        /// </summary>
        private string _display_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"display_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string display_name
        {
          get { return _display_name; }
          set { _display_name = value; }
        }

        /// <summary>
        /// country_id, level and manager_level repeat the int encoding used by the same-named
        /// fields of AllianceMemberInfo.
        /// </summary>
        private int _country_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int country_id
        {
          get { return _country_id; }
          set { _country_id = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        private int _manager_level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"manager_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int manager_level
        {
          get { return _manager_level; }
          set { _manager_level = value; }
        }

        /// <summary>
        /// Fields outside 1 to 5 are kept here. Per the note on the class comment, these include
        /// AllianceMemberInfo's extra fields when its bytes are decoded as this type.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// AllianceEmblem stores four ints, each a separate required varint. AllianceShort holds it
    /// through its optional emblem field, so an alliance can be sent without one.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AllianceEmblem")]
    public class AllianceEmblem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// type is kept as a raw int rather than an enum, so any number round-trips without
        /// mapping.
        /// </summary>
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
          get { return _type; }
          set { _type = value; }
        }

        /// <summary>
        /// The colour fields are raw ints. Any value that is negative as an int costs ten bytes on
        /// the wire because of sign extension, whereas values below 128 cost one.
        /// </summary>
        private int _first_color;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"first_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int first_color
        {
          get { return _first_color; }
          set { _first_color = value; }
        }

        private int _second_color;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"second_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int second_color
        {
          get { return _second_color; }
          set { _second_color = value; }
        }

        private int _background_color;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"background_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int background_color
        {
          get { return _background_color; }
          set { _background_color = value; }
        }

        /// <summary>
        /// Undeclared numbers, for example a field 5 sent to AllianceEmblem, are kept here rather
        /// than discarded.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// AllianceList has only a repeated field. An empty list writes nothing, so an AllianceList
    /// with no alliances and no extension data serializes to zero bytes.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AllianceList")]
    public class AllianceList : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The field is readonly and exposed through a getter only. protobuf-net therefore fills
        /// this same list on read by adding to it, and callers change it with Add or Clear rather
        /// than assigning a new list. Deserializing into an instance that already holds alliances
        /// appends to them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Alliance> _alliances = new global::System.Collections.Generic.List<Alliance>();
        /// <summary>
        /// Each Alliance is written as its own length-prefixed field-1 entry, in list order, and is
        /// read back in the same order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, Name = @"alliances", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Alliance> alliances
        {
          get { return _alliances; }
        }

        /// <summary>
        /// Fields other than 1 that arrive in an AllianceList are kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// AllianceMemberInfo extends the fields it shares with AllianceAnticipantInfo with points
    /// counters, a vip level and a role. FullAllianceInfo lists instances of it under members.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AllianceMemberInfo")]
    public class AllianceMemberInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// player_id is a long varint and always written. Nothing in the type enforces uniqueness
        /// across a members list, so duplicates serialize normally.
        /// </summary>
        private long _player_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long player_id
        {
          get { return _player_id; }
          set { _player_id = value; }
        }

        private string _display_name;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"display_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string display_name
        {
          get { return _display_name; }
          set { _display_name = value; }
        }

        private int _country_id;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int country_id
        {
          get { return _country_id; }
          set { _country_id = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        private int _manager_level;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"manager_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int manager_level
        {
          get { return _manager_level; }
          set { _manager_level = value; }
        }

        /// <summary>
        /// points and the three counters after it are independent ints. The class does not require
        /// them to sum or relate, so each one round-trips as set.
        /// </summary>
        private int _points;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int points
        {
          get { return _points; }
          set { _points = value; }
        }

        /// <summary>
        /// This int is written as a varint. It is required, so zero is sent explicitly rather than
        /// omitted.
        /// </summary>
        private int _prev_season_points;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"prev_season_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int prev_season_points
        {
          get { return _prev_season_points; }
          set { _prev_season_points = value; }
        }

        private int _today_points;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"today_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int today_points
        {
          get { return _today_points; }
          set { _today_points = value; }
        }

        private int _yesterday_points;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"yesterday_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int yesterday_points
        {
          get { return _yesterday_points; }
          set { _yesterday_points = value; }
        }

        /// <summary>
        /// vip_lvl uses the same encoding as vip_level in ClubInfo but has a different name and
        /// sits under field 10.
        /// </summary>
        private int _vip_lvl;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"vip_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_lvl
        {
          get { return _vip_lvl; }
          set { _vip_lvl = value; }
        }

        /// <summary>
        /// The enum field has no initializer, so it starts at the value with number zero.
        /// TwosComplement writes the enum's numeric value as a varint, and IsRequired means that
        /// zero value is sent too.
        /// </summary>
        private AllianceRole _role;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public AllianceRole role
        {
          get { return _role; }
          set { _role = value; }
        }

        /// <summary>
        /// Numbers above 11 sent in an AllianceMemberInfo are preserved here for re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// AllianceShort holds the descriptive settings of an alliance: two strings, a minimum level,
    /// an approval flag and an optional emblem. Alliance requires one.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"AllianceShort")]
    public class AllianceShort : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// title and motto both start null and are always written when set. Any string, including
        /// an empty one, is sent because the fields are required.
        /// </summary>
        private string _title;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string title
        {
          get { return _title; }
          set { _title = value; }
        }

        private string _motto;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"motto", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string motto
        {
          get { return _motto; }
          set { _motto = value; }
        }

        /// <summary>
        /// The int is stored without bounds. Whatever is set here is what the receiver gets.
        /// </summary>
        private int _min_manager_level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"min_manager_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int min_manager_level
        {
          get { return _min_manager_level; }
          set { _min_manager_level = value; }
        }

        /// <summary>
        /// DataFormat.Default writes a bool as a one-byte varint 0 or 1. IsRequired means false is
        /// sent explicitly, not left out.
        /// </summary>
        private bool _approval;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"approval", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool approval
        {
          get { return _approval; }
          set { _approval = value; }
        }

        /// <summary>
        /// This is optional and null by default. When no emblem is assigned, field 5 is absent and
        /// a reader sees null.
        /// </summary>
        private AllianceEmblem _emblem = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"emblem", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public AllianceEmblem emblem
        {
          get { return _emblem; }
          set { _emblem = value; }
        }

        /// <summary>
        /// Fields outside 1 to 5 in an AllianceShort are kept here across a round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Arrangement pairs an integer schema_type with an ordered list of Position values. ClubInfo
    /// embeds it through its optional arrangement field.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Arrangement")]
    public class Arrangement : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This raw int is always written. The type does not check it against the number of
        /// positions.
        /// </summary>
        private int _schema_type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"schema_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int schema_type
        {
          get { return _schema_type; }
          set { _schema_type = value; }
        }

        /// <summary>
        /// This is a get-only list that protobuf-net fills in place. An Arrangement that is read
        /// twice into the same instance ends up with both sets of positions appended.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Position> _positions = new global::System.Collections.Generic.List<Position>();
        /// <summary>
        /// TwosComplement on a list means each element is written as an integer varint under its
        /// own field-2 tag, not packed. For example, three elements become three tag-value pairs,
        /// and their order is preserved.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name = @"positions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<Position> positions
        {
          get { return _positions; }
        }

        /// <summary>
        /// Field numbers other than 1 and 2 sent in an Arrangement end up here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Building has three required fields followed by four optional ones whose DefaultValue is
    /// zero. protobuf-net skips an optional field that equals its DefaultValue, so a building with
    /// all four at zero carries only fields 1 to 3.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Building")]
    public class Building : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// id is required and written even when zero, unlike the optional counters below.
        /// </summary>
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        /// <summary>
        /// This long varint is always written. Zero is sent as a one-byte value.
        /// </summary>
        private long _build_finish_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"build_finish_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long build_finish_time
        {
          get { return _build_finish_time; }
          set { _build_finish_time = value; }
        }

        /// <summary>
        /// The field is optional with DefaultValue 0, which matches the field's own default. A 0
        /// that was set and a field that was never sent read back identically, so receivers cannot
        /// tell the two apart.
        /// </summary>
        private long _available_xp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"available_xp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long available_xp
        {
          get { return _available_xp; }
          set { _available_xp = value; }
        }

        /// <summary>
        /// This follows the same rule as available_xp: a value of 0 is omitted, and a value such as
        /// 250 is written as tag 5 followed by a two-byte varint.
        /// </summary>
        private long _available_money;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"available_money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long available_money
        {
          get { return _available_money; }
          set { _available_money = value; }
        }

        /// <summary>
        /// The same optional-zero rule applies: only non-zero amounts appear on the wire.
        /// </summary>
        private long _available_union_points;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"available_union_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long available_union_points
        {
          get { return _available_union_points; }
          set { _available_union_points = value; }
        }

        /// <summary>
        /// An index of 0 is not written, and a missing field 7 reads back as 0, so index 0 and
        /// absence share one encoding.
        /// </summary>
        private int _position_index;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"position_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int position_index
        {
          get { return _position_index; }
          set { _position_index = value; }
        }

        /// <summary>
        /// Undeclared numbers above 7 in a Building are kept here for re-serialization.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Championship mixes state scalars with two lists: participants holds Participant rows, and
    /// schedule holds Tour entries that each hold a list of Match. The data therefore nests two
    /// levels deep, from Championship to Tour to Match.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Championship")]
    public class Championship : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// These are required ints with no initializers, so they start at zero and are always
        /// written.
        /// </summary>
        private int _current_division_number;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"current_division_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_division_number
        {
          get { return _current_division_number; }
          set { _current_division_number = value; }
        }

        private int _current_tour;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"current_tour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int current_tour
        {
          get { return _current_tour; }
          set { _current_tour = value; }
        }

        /// <summary>
        /// finished and bought_match are independent bools. Each one is written as a 0 or 1 varint
        /// even when false.
        /// </summary>
        private bool _finished;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"finished", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool finished
        {
          get { return _finished; }
          set { _finished = value; }
        }

        private bool _bought_match;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"bought_match", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bought_match
        {
          get { return _bought_match; }
          set { _bought_match = value; }
        }

        /// <summary>
        /// The long is stored and sent unchanged. The type does not compare it with any clock.
        /// </summary>
        private long _next_match_time;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"next_match_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long next_match_time
        {
          get { return _next_match_time; }
          set { _next_match_time = value; }
        }

        /// <summary>
        /// The counter is a plain int. The class applies no limit to it.
        /// </summary>
        private int _refresh_cnt;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"refresh_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int refresh_cnt
        {
          get { return _refresh_cnt; }
          set { _refresh_cnt = value; }
        }

        /// <summary>
        /// This is a get-only list filled by appending on read. Each Participant becomes its own
        /// field-7 entry, and list order is preserved across the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Participant> _participants = new global::System.Collections.Generic.List<Participant>();
        [global::ProtoBuf.ProtoMember(7, Name = @"participants", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Participant> participants
        {
          get { return _participants; }
        }

        /// <summary>
        /// Each Tour here carries its own match list. Because reads append, reusing a Championship
        /// instance for a second deserialize duplicates both the tours and, inside new Tour
        /// objects, their matches.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Tour> _schedule = new global::System.Collections.Generic.List<Tour>();
        [global::ProtoBuf.ProtoMember(8, Name = @"schedule", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Tour> schedule
        {
          get { return _schedule; }
        }

        /// <summary>
        /// Fields outside 1 to 8 in a Championship message are kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// ChangeKickerNumber carries two required ints. The type does not relate them, so equal or
    /// negative numbers serialize like any others.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"ChangeKickerNumber")]
    public class ChangeKickerNumber : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is always written. Since the field is required and starts at zero, an unset
        /// old_kicker_number is sent as 0.
        /// </summary>
        private int _old_kicker_number;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"old_kicker_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int old_kicker_number
        {
          get { return _old_kicker_number; }
          set { _old_kicker_number = value; }
        }

        /// <summary>
        /// This follows the same encoding as the old number, under field 2.
        /// </summary>
        private int _new_kicker_number;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"new_kicker_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int new_kicker_number
        {
          get { return _new_kicker_number; }
          set { _new_kicker_number = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// ClubInfo holds thirteen required scalars, numbered 1 to 13, followed by four optional nested
    /// messages numbered 14 to 17. All thirteen scalars are written on every serialize, while each
    /// nested message appears only when non-null.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"ClubInfo")]
    public class ClubInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The resource balances are longs. Each is a varint, so a balance of 1,000,000 takes three
        /// bytes and a negative balance takes ten.
        /// </summary>
        private long _money;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long money
        {
          get { return _money; }
          set { _money = value; }
        }

        private long _xp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"xp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long xp
        {
          get { return _xp; }
          set { _xp = value; }
        }

        private long _boosters;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"boosters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long boosters
        {
          get { return _boosters; }
          set { _boosters = value; }
        }

        /// <summary>
        /// manager_xp is a long, but manager_level below is an int. The two are stored
        /// independently with no derivation between them.
        /// </summary>
        private long _manager_xp;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"manager_xp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long manager_xp
        {
          get { return _manager_xp; }
          set { _manager_xp = value; }
        }

        private long _vip_boosters;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"vip_boosters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long vip_boosters
        {
          get { return _vip_boosters; }
          set { _vip_boosters = value; }
        }

        private long _fans;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"fans", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long fans
        {
          get { return _fans; }
          set { _fans = value; }
        }

        /// <summary>
        /// union_points is an independent long. It is always written, like the other balances.
        /// </summary>
        private long _union_points;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"union_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long union_points
        {
          get { return _union_points; }
          set { _union_points = value; }
        }

        /// <summary>
        /// These are ints and written as varints. The setter checks no range.
        /// </summary>
        private int _manager_level;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"manager_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int manager_level
        {
          get { return _manager_level; }
          set { _manager_level = value; }
        }

        private int _vip_level;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int vip_level
        {
          get { return _vip_level; }
          set { _vip_level = value; }
        }

        private int _country_id;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int country_id
        {
          get { return _country_id; }
          set { _country_id = value; }
        }

        /// <summary>
        /// This required string starts null. Once set, an empty string is still sent because the
        /// field is required.
        /// </summary>
        private string _language;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string language
        {
          get { return _language; }
          set { _language = value; }
        }

        /// <summary>
        /// The property keeps the camelCase name nicknameCount, which is also its wire name. Only
        /// field number 12 matters for the bytes.
        /// </summary>
        private int _nicknameCount;
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"nicknameCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nicknameCount
        {
          get { return _nicknameCount; }
          set { _nicknameCount = value; }
        }

        /// <summary>
        /// This int counter is always written, including zero.
        /// </summary>
        private int _stamina_refresh_count;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"stamina_refresh_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int stamina_refresh_count
        {
          get { return _stamina_refresh_count; }
          set { _stamina_refresh_count = value; }
        }

        /// <summary>
        /// The field is optional and null by default. Field 14 still uses a one-byte tag, because
        /// (14 &lt;&lt; 3) | 2 = 114 is below 128.
        /// </summary>
        private Arrangement _arrangement = null;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"arrangement", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Arrangement arrangement
        {
          get { return _arrangement; }
          set { _arrangement = value; }
        }

        /// <summary>
        /// This is optional and null by default. Field 15 is the last number whose length-delimited
        /// tag fits in one byte: (15 &lt;&lt; 3) | 2 = 122.
        /// </summary>
        private TeamRoles _roles = null;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TeamRoles roles
        {
          get { return _roles; }
          set { _roles = value; }
        }

        /// <summary>
        /// Fields 16 and 17 need two-byte tags, because (16 &lt;&lt; 3) | 2 = 130 exceeds the 127
        /// that one varint byte can hold. Each present profile_alliance or injury therefore costs
        /// one more byte of framing than the earlier fields.
        /// </summary>
        private ProfileAlliance _profile_alliance = null;
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = @"profile_alliance", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ProfileAlliance profile_alliance
        {
          get { return _profile_alliance; }
          set { _profile_alliance = value; }
        }

        /// <summary>
        /// When injury is null, field 17 is omitted. Readers must null-check before reading injury
        /// counts through it.
        /// </summary>
        private InjuryHeal _injury = null;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = @"injury", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public InjuryHeal injury
        {
          get { return _injury; }
          set { _injury = value; }
        }

        /// <summary>
        /// Field numbers above 17 in a ClubInfo message, or any other undeclared number, are kept
        /// here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// CompleteStageRequest carries a zone string, two ints, a result flag and a list of WTMatch
    /// entries. The four scalars are required, and the list may be empty.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"CompleteStageRequest")]
    public class CompleteStageRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This required string starts null and is written length-prefixed once set.
        /// </summary>
        private string _zone;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"zone", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string zone
        {
          get { return _zone; }
          set { _zone = value; }
        }

        private int _country;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"country", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int country
        {
          get { return _country; }
          set { _country = value; }
        }

        private int _stage;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int stage
        {
          get { return _stage; }
          set { _stage = value; }
        }

        /// <summary>
        /// isWon is a bool written as 0 or 1. The class does not tie it to the contents of matches.
        /// </summary>
        private bool _isWon;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"isWon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool isWon
        {
          get { return _isWon; }
          set { _isWon = value; }
        }

        /// <summary>
        /// This is a get-only list of WTMatch. Each element is its own field-5 entry in list order,
        /// and an empty list adds no bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<WTMatch> _matches = new global::System.Collections.Generic.List<WTMatch>();
        [global::ProtoBuf.ProtoMember(5, Name = @"matches", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<WTMatch> matches
        {
          get { return _matches; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// FullAllianceInfo bundles one required Alliance with two lists: AllianceMemberInfo under
    /// members and AllianceAnticipantInfo under anticipants.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"FullAllianceInfo")]
    public class FullAllianceInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The nested Alliance starts null. When present it is written length-prefixed under field
        /// 1.
        /// </summary>
        private Alliance _alliance;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"alliance", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Alliance alliance
        {
          get { return _alliance; }
          set { _alliance = value; }
        }

        /// <summary>
        /// This is a get-only list that protobuf-net fills by appending. Nothing in the type
        /// prevents a player_id from appearing in both members and anticipants.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AllianceMemberInfo> _members = new global::System.Collections.Generic.List<AllianceMemberInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceMemberInfo> members
        {
          get { return _members; }
        }

        /// <summary>
        /// anticipants is filled the same way as members. Each entry is written under field 3.
        /// </summary>
        private readonly global::System.Collections.Generic.List<AllianceAnticipantInfo> _anticipants = new global::System.Collections.Generic.List<AllianceAnticipantInfo>();
        [global::ProtoBuf.ProtoMember(3, Name = @"anticipants", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<AllianceAnticipantInfo> anticipants
        {
          get { return _anticipants; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// GetAlliancesRequest has two required paging ints and four optional filters. Each filter's
    /// initializer equals its DefaultValue attribute, so a fresh request and one explicitly set to
    /// those defaults produce the same bytes.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"GetAlliancesRequest")]
    public class GetAlliancesRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// page and items_per_page are required and start at zero, so an unset request sends page 0
        /// and items_per_page 0.
        /// </summary>
        private int _page;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int page
        {
          get { return _page; }
          set { _page = value; }
        }

        private int _items_per_page;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"items_per_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int items_per_page
        {
          get { return _items_per_page; }
          set { _items_per_page = value; }
        }

        /// <summary>
        /// When sort_order is ASC it is omitted, and a reader keeps ASC from the initializer. The
        /// initializer and the DefaultValue must stay equal. If they differed, a value equal to
        /// DefaultValue would be skipped on write and then read back as the initializer's value.
        /// </summary>
        private global::common.SortOrder _sort_order = global::common.SortOrder.ASC;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"sort_order", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(global::common.SortOrder.ASC)]
        public global::common.SortOrder sort_order
        {
          get { return _sort_order; }
          set { _sort_order = value; }
        }

        /// <summary>
        /// This follows the same rule: leaving creation_date sends no field 4, and any other
        /// AllianceSortProperty value is written as its varint number.
        /// </summary>
        private AllianceSortProperty _sort_property = AllianceSortProperty.creation_date;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"sort_property", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(AllianceSortProperty.creation_date)]
        public AllianceSortProperty sort_property
        {
          get { return _sort_property; }
          set { _sort_property = value; }
        }

        /// <summary>
        /// An empty title is not written, because it equals the DefaultValue "". A title such as
        /// "abc" is written as the field-5 tag, a length byte of 3, and three bytes.
        /// </summary>
        private string _title = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string title
        {
          get { return _title; }
          set { _title = value; }
        }

        /// <summary>
        /// An id of 0 is omitted, so the wire cannot distinguish an id of 0 from no id filter.
        /// </summary>
        private long _id;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long id
        {
          get { return _id; }
          set { _id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// HealInjuryRequest has three required fields. Two of them are enums that start at fixed
    /// members, so every request carries a specialist and a currency even if the caller sets
    /// neither.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"HealInjuryRequest")]
    public class HealInjuryRequest : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// kicker_id is an int varint and is always written, including zero.
        /// </summary>
        private int _kicker_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"kicker_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kicker_id
        {
          get { return _kicker_id; }
          set { _kicker_id = value; }
        }

        /// <summary>
        /// The initializer sets BUILDER on construction. Because the field is required, BUILDER is
        /// still written rather than left implicit.
        /// </summary>
        private SpecialistType _specialist = SpecialistType.BUILDER;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"specialist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SpecialistType specialist
        {
          get { return _specialist; }
          set { _specialist = value; }
        }

        /// <summary>
        /// The initializer gives MONEY, and IsRequired sends it explicitly. Compare
        /// TransferKicker.price_type, where MONEY is omitted.
        /// </summary>
        private ResourceType _currency_type = ResourceType.MONEY;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"currency_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResourceType currency_type
        {
          get { return _currency_type; }
          set { _currency_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// HealInjuryResponse's two fields share numbers, names and encoding with InjuryHeal's fields 1
    /// and 2. InjuryHeal additionally declares injury_daily_time as field 3.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"HealInjuryResponse")]
    public class HealInjuryResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// light_injury_count and heavy_injury_count are independent required ints. The type does
        /// not derive one from the other.
        /// </summary>
        private int _light_injury_count;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"light_injury_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int light_injury_count
        {
          get { return _light_injury_count; }
          set { _light_injury_count = value; }
        }

        private int _heavy_injury_count;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"heavy_injury_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int heavy_injury_count
        {
          get { return _heavy_injury_count; }
          set { _heavy_injury_count = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// InjuryHeal extends HealInjuryResponse's two counts with a required long. ClubInfo holds one
    /// through its optional injury field.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"InjuryHeal")]
    public class InjuryHeal : global::ProtoBuf.IExtensible
    {
        private int _light_injury_count;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"light_injury_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int light_injury_count
        {
          get { return _light_injury_count; }
          set { _light_injury_count = value; }
        }

        private int _heavy_injury_count;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"heavy_injury_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int heavy_injury_count
        {
          get { return _heavy_injury_count; }
          set { _heavy_injury_count = value; }
        }

        /// <summary>
        /// This long is always written. Like the other time-named longs here, the type attaches no
        /// unit to it.
        /// </summary>
        private long _injury_daily_time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"injury_daily_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long injury_daily_time
        {
          get { return _injury_daily_time; }
          set { _injury_daily_time = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// InjuryKickersResponse is a single list of the nested InjuryKicker message. An empty list
    /// serializes to nothing beyond any extension data.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"InjuryKickersResponse")]
    public class InjuryKickersResponse : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is a get-only list that is appended to on read. Each InjuryKicker becomes a
        /// separate field-1 entry, in order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<InjuryKicker> _kickers = new global::System.Collections.Generic.List<InjuryKicker>();
        [global::ProtoBuf.ProtoMember(1, Name = @"kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<InjuryKicker> kickers
        {
          get { return _kickers; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// The class is nested in C#, so outside code names it InjuryKickersResponse.InjuryKicker,
        /// but its contract name is InjuryKicker. Only field numbers affect the bytes.
        /// </summary>
        [global::System.Serializable]
        [global::ProtoBuf.ProtoContract(Name = @"InjuryKicker")]
        public class InjuryKicker : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// This required int is written even when zero.
            /// </summary>
            private int _kicker_id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"kicker_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int kicker_id
            {
              get { return _kicker_id; }
              set { _kicker_id = value; }
            }

            /// <summary>
            /// The initializer is NONE, and IsRequired sends it as a varint even when no injury is
            /// set.
            /// </summary>
            private InjuryType _injury = InjuryType.NONE;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"injury", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public InjuryType injury
            {
              get { return _injury; }
              set { _injury = value; }
            }

            /// <summary>
            /// This required long is sent unchanged, without interpretation here.
            /// </summary>
            private long _injury_update_time;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"injury_update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public long injury_update_time
            {
              get { return _injury_update_time; }
              set { _injury_update_time = value; }
            }

            /// <summary>
            /// FixedSize on a float writes it as a protobuf fixed32, always four bytes whatever the
            /// value, so 0.0 and 100.5 cost the same.
            /// </summary>
            private float _stamina;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"stamina", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float stamina
            {
              get { return _stamina; }
              set { _stamina = value; }
            }

            /// <summary>
            /// Fields beyond 4 in an InjuryKicker are preserved here.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Match records two team names and their two scores, all required. Tour holds a list of Match
    /// for each round in a Championship schedule.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Match")]
    public class Match : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// team0 and team1 are plain strings that start null. The type does not require them to
        /// differ.
        /// </summary>
        private string _team0;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"team0", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string team0
        {
          get { return _team0; }
          set { _team0 = value; }
        }

        private string _team1;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"team1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string team1
        {
          get { return _team1; }
          set { _team1 = value; }
        }

        /// <summary>
        /// The scores are ints and always written, so a 0–0 result still sends both fields.
        /// </summary>
        private int _team0_score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"team0_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int team0_score
        {
          get { return _team0_score; }
          set { _team0_score = value; }
        }

        private int _team1_score;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"team1_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int team1_score
        {
          get { return _team1_score; }
          set { _team1_score = value; }
        }

        /// <summary>
        /// Undeclared fields of a Match, numbered above 4, are kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Participant holds a name, a player flag and six required int statistics. Championship lists
    /// Participant entries under participants.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Participant")]
    public class Participant : global::ProtoBuf.IExtensible
    {
        private string _name;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
          get { return _name; }
          set { _name = value; }
        }

        /// <summary>
        /// is_player is a bool written as 0 or 1, and false is sent explicitly.
        /// </summary>
        private bool _is_player;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"is_player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_player
        {
          get { return _is_player; }
          set { _is_player = value; }
        }

        /// <summary>
        /// score, wins, draws and loses are stored independently. The class computes none of them
        /// from the others.
        /// </summary>
        private int _score;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int score
        {
          get { return _score; }
          set { _score = value; }
        }

        private int _wins;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"wins", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int wins
        {
          get { return _wins; }
          set { _wins = value; }
        }

        private int _draws;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"draws", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int draws
        {
          get { return _draws; }
          set { _draws = value; }
        }

        /// <summary>
        /// The name is spelled loses, and that spelling is also its wire name.
        /// </summary>
        private int _loses;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"loses", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int loses
        {
          get { return _loses; }
          set { _loses = value; }
        }

        /// <summary>
        /// scored_goals and allowed_goals are separate ints. A negative value would cost ten bytes
        /// each.
        /// </summary>
        private int _scored_goals;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"scored_goals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int scored_goals
        {
          get { return _scored_goals; }
          set { _scored_goals = value; }
        }

        private int _allowed_goals;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"allowed_goals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int allowed_goals
        {
          get { return _allowed_goals; }
          set { _allowed_goals = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Profile holds four optional nested messages in two pairs: primary and secondary
    /// PublicProfile, and primary and secondary Account. Any of them may be null and omitted, so a
    /// Profile can serialize to zero bytes.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Profile")]
    public class Profile : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// When this is null, field 1 is absent and a reader leaves null in place.
        /// </summary>
        private PublicProfile _primary_profile = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"primary_profile", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PublicProfile primary_profile
        {
          get { return _primary_profile; }
          set { _primary_profile = value; }
        }

        private PublicProfile _secondary_profile = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"secondary_profile", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PublicProfile secondary_profile
        {
          get { return _secondary_profile; }
          set { _secondary_profile = value; }
        }

        /// <summary>
        /// This optional Account is written length-prefixed under field 3 when set. Since Account's
        /// only field is required, a present Account always carries its login field once login is
        /// set.
        /// </summary>
        private Account _primary_account = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"primary_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Account primary_account
        {
          get { return _primary_account; }
          set { _primary_account = value; }
        }

        private Account _secondary_account = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"secondary_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Account secondary_account
        {
          get { return _secondary_account; }
          set { _secondary_account = value; }
        }

        /// <summary>
        /// Field numbers above 4 in a Profile are kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PublicProfile starts with two optional nested messages and ends with two required longs. The
    /// longs are always present on the wire even when both nested parts are null.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PublicProfile")]
    public class PublicProfile : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// short_profile and detailed_profile are optional and null by default. Each is omitted
        /// when null.
        /// </summary>
        private ShortProfile _short_profile = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"short_profile", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public ShortProfile short_profile
        {
          get { return _short_profile; }
          set { _short_profile = value; }
        }

        private DetailedProfile _detailed_profile = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"detailed_profile", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public DetailedProfile detailed_profile
        {
          get { return _detailed_profile; }
          set { _detailed_profile = value; }
        }

        /// <summary>
        /// This required long starts at zero and is written on every serialize.
        /// </summary>
        private long _season_end_date;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"season_end_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long season_end_date
        {
          get { return _season_end_date; }
          set { _season_end_date = value; }
        }

        private long _last_active_date;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"last_active_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long last_active_date
        {
          get { return _last_active_date; }
          set { _last_active_date = value; }
        }

        /// <summary>
        /// Fields outside 1 to 4 in a PublicProfile are preserved here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PurchaseKicker combines a required id and currency type with two optional nested messages,
    /// currency and kicker. Either nested message may be absent.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PurchaseKicker")]
    public class PurchaseKicker : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        /// <summary>
        /// The field is optional and null by default. When null, field 2 is omitted, so a reader
        /// must null-check before using it.
        /// </summary>
        private Int64ValueAndDelta _currency = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta currency
        {
          get { return _currency; }
          set { _currency = value; }
        }

        /// <summary>
        /// The initializer gives MONEY, and because the field is required it is always written,
        /// including when it is MONEY.
        /// </summary>
        private ResourceType _currency_type = ResourceType.MONEY;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"currency_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResourceType currency_type
        {
          get { return _currency_type; }
          set { _currency_type = value; }
        }

        /// <summary>
        /// The field is optional. A PurchaseKicker can be sent with only its id and currency_type.
        /// </summary>
        private Kicker _kicker = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"kicker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Kicker kicker
        {
          get { return _kicker; }
          set { _kicker = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PurchaseQuest holds a required id and an optional Int64ValueAndDelta under boosters.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PurchaseQuest")]
    public class PurchaseQuest : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        /// <summary>
        /// The field is null by default and omitted when null.
        /// </summary>
        private Int64ValueAndDelta _boosters = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"boosters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta boosters
        {
          get { return _boosters; }
          set { _boosters = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// PurchaseSpecialist has a required SpecialistType and an optional boosters message. Its
    /// layout matches PurchaseQuest except that field 1 is an enum rather than an id.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PurchaseSpecialist")]
    public class PurchaseSpecialist : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The value starts as BUILDER and is always written.
        /// </summary>
        private SpecialistType _specialist = SpecialistType.BUILDER;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"specialist", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public SpecialistType specialist
        {
          get { return _specialist; }
          set { _specialist = value; }
        }

        private Int64ValueAndDelta _boosters = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"boosters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta boosters
        {
          get { return _boosters; }
          set { _boosters = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Quest combines an id, an enum type, two flags and three longs, all required, plus an
    /// optional Reward.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Quest")]
    public class Quest : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        /// <summary>
        /// The initializer is DAILY, and IsRequired sends it even when unchanged.
        /// </summary>
        private QuestType _type = QuestType.DAILY;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public QuestType type
        {
          get { return _type; }
          set { _type = value; }
        }

        /// <summary>
        /// complete and show are independent bools, and both are always written.
        /// </summary>
        private bool _complete;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool complete
        {
          get { return _complete; }
          set { _complete = value; }
        }

        private bool _show;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"show", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool show
        {
          get { return _show; }
          set { _show = value; }
        }

        /// <summary>
        /// current_progress and total_progress are stored independently. The type does not keep
        /// current at or below total.
        /// </summary>
        private long _current_progress;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"current_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long current_progress
        {
          get { return _current_progress; }
          set { _current_progress = value; }
        }

        private long _total_progress;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"total_progress", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long total_progress
        {
          get { return _total_progress; }
          set { _total_progress = value; }
        }

        /// <summary>
        /// This is a long sent as given. The type does not interpret it.
        /// </summary>
        private long _description_param;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"description_param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long description_param
        {
          get { return _description_param; }
          set { _description_param = value; }
        }

        /// <summary>
        /// The field is optional, so a quest without a reward omits field 8 and reads back with
        /// null.
        /// </summary>
        private Reward _reward = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Reward reward
        {
          get { return _reward; }
          set { _reward = value; }
        }

        /// <summary>
        /// Numbers above 8 in a Quest message are kept here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// SellKickerResponse holds a required kicker id and an optional money message.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"SellKickerResponse")]
    public class SellKickerResponse : global::ProtoBuf.IExtensible
    {
        private int _kicker_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"kicker_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kicker_id
        {
          get { return _kicker_id; }
          set { _kicker_id = value; }
        }

        /// <summary>
        /// The field is null by default, and field 2 is absent when null.
        /// </summary>
        private Int64ValueAndDelta _money = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta money
        {
          get { return _money; }
          set { _money = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// ShortProfile holds a single required long. PublicProfile embeds it optionally.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"ShortProfile")]
    public class ShortProfile : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This long varint is written even when zero, so a ShortProfile with profile_id 0 still
        /// produces two bytes: the tag and a zero.
        /// </summary>
        private long _profile_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"profile_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long profile_id
        {
          get { return _profile_id; }
          set { _profile_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Specialist has a required name and a required level.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Specialist")]
    public class Specialist : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The string starts null and is written length-prefixed once set.
        /// </summary>
        private string _name;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
          get { return _name; }
          set { _name = value; }
        }

        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// TeamRoles holds three independent lists of kicker ids. The type does not prevent the same id
    /// from appearing in several lists or more than once in one list.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"TeamRoles")]
    public class TeamRoles : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is a get-only list filled by appending on read. It is not packed, so each id
        /// carries its own tag. For example, the ids 5, 7 and 9 cost six bytes: a one-byte field-1
        /// tag and a one-byte value for each.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _free_kick_kicker_ids = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(1, Name = @"free_kick_kicker_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> free_kick_kicker_ids
        {
          get { return _free_kick_kicker_ids; }
        }

        /// <summary>
        /// The encoding matches free_kick_kicker_ids but uses field 2, whose varint tag is (2
        /// &lt;&lt; 3) | 0 = 16.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _corner_kicker_ids = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(2, Name = @"corner_kicker_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> corner_kicker_ids
        {
          get { return _corner_kicker_ids; }
        }

        private readonly global::System.Collections.Generic.List<int> _penalty_kicker_ids = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name = @"penalty_kicker_ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> penalty_kicker_ids
        {
          get { return _penalty_kicker_ids; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Tour has a required tour number and a list of Match. Championship holds Tours in schedule.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Tour")]
    public class Tour : global::ProtoBuf.IExtensible
    {
        private int _tour_number;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"tour_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int tour_number
        {
          get { return _tour_number; }
          set { _tour_number = value; }
        }

        /// <summary>
        /// The list property is named match in singular form. It is a get-only list, and each Match
        /// is written as its own field-2 entry in order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Match> _match = new global::System.Collections.Generic.List<Match>();
        [global::ProtoBuf.ProtoMember(2, Name = @"match", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Match> match
        {
          get { return _match; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Transfer holds a list of TransferKicker and an optional TransferMeta.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Transfer")]
    public class Transfer : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is a get-only list that is appended to on read. Reusing an instance for another
        /// deserialize adds to any kickers it already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<TransferKicker> _kickers = new global::System.Collections.Generic.List<TransferKicker>();
        [global::ProtoBuf.ProtoMember(1, Name = @"kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TransferKicker> kickers
        {
          get { return _kickers; }
        }

        /// <summary>
        /// The field is optional and null by default. A Transfer can carry kickers without meta.
        /// </summary>
        private TransferMeta _transfer_meta = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"transfer_meta", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public TransferMeta transfer_meta
        {
          get { return _transfer_meta; }
          set { _transfer_meta = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// TransferKicker has a required id and price, an optional Kicker, and an optional price type
    /// whose default is MONEY.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"TransferKicker")]
    public class TransferKicker : global::ProtoBuf.IExtensible
    {
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        /// <summary>
        /// When kicker is null, field 2 is omitted. A reader then sees only id and price, plus
        /// price_type if it is not MONEY.
        /// </summary>
        private Kicker _kicker = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"kicker", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Kicker kicker
        {
          get { return _kicker; }
          set { _kicker = value; }
        }

        /// <summary>
        /// The price is a required long, always written, including zero.
        /// </summary>
        private long _price;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long price
        {
          get { return _price; }
          set { _price = value; }
        }

        /// <summary>
        /// The field is optional with DefaultValue MONEY, so MONEY is never written and any other
        /// value is. Compare WithdrawBuildingResource.resource_type, which is required and always
        /// sends MONEY.
        /// </summary>
        private ResourceType _price_type = ResourceType.MONEY;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"price_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(ResourceType.MONEY)]
        public ResourceType price_type
        {
          get { return _price_type; }
          set { _price_type = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// TransferMeta has three required numbers: two longs and an int count.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"TransferMeta")]
    public class TransferMeta : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// update_time and daily_time are separate longs, sent unchanged without ordering checks.
        /// </summary>
        private long _update_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long update_time
        {
          get { return _update_time; }
          set { _update_time = value; }
        }

        private long _daily_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"daily_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long daily_time
        {
          get { return _daily_time; }
          set { _daily_time = value; }
        }

        /// <summary>
        /// quantity is an int varint that is always written, so zero is sent explicitly.
        /// </summary>
        private int _quantity;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"quantity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int quantity
        {
          get { return _quantity; }
          set { _quantity = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Tshirt has a required type int and three required colour ints. UpdateCommonInfo carries one
    /// optionally.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Tshirt")]
    public class Tshirt : global::ProtoBuf.IExtensible
    {
        private int _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int type
        {
          get { return _type; }
          set { _type = value; }
        }

        /// <summary>
        /// The colour fields are raw ints. A value that is negative as an int costs ten bytes on
        /// the wire.
        /// </summary>
        private int _primary_color;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"primary_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int primary_color
        {
          get { return _primary_color; }
          set { _primary_color = value; }
        }

        private int _secondary_color;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"secondary_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int secondary_color
        {
          get { return _secondary_color; }
          set { _secondary_color = value; }
        }

        private int _ternary_color;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"ternary_color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ternary_color
        {
          get { return _ternary_color; }
          set { _ternary_color = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Every field in UpdateCommonInfo is optional with a default: empty strings, zero and null. A
    /// message where nothing was changed therefore serializes to zero bytes.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"UpdateCommonInfo")]
    public class UpdateCommonInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An empty display_name equals the DefaultValue "", so it is not written. The wire cannot
        /// distinguish a name set to "" from a name left out.
        /// </summary>
        private string _display_name = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"display_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string display_name
        {
          get { return _display_name; }
          set { _display_name = value; }
        }

        /// <summary>
        /// A country_id of 0 is omitted, so 0 and absence read back the same.
        /// </summary>
        private int _country_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int country_id
        {
          get { return _country_id; }
          set { _country_id = value; }
        }

        /// <summary>
        /// language follows the same empty-string rule as display_name: only a non-empty value is
        /// sent.
        /// </summary>
        private string _language = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string language
        {
          get { return _language; }
          set { _language = value; }
        }

        /// <summary>
        /// When t_shirt is null, field 4 is absent and a reader keeps null.
        /// </summary>
        private Tshirt _t_shirt = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"t_shirt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Tshirt t_shirt
        {
          get { return _t_shirt; }
          set { _t_shirt = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// UpdateKicker has a required kicker id and an optional Skill message.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"UpdateKicker")]
    public class UpdateKicker : global::ProtoBuf.IExtensible
    {
        private int _kicker_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"kicker_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int kicker_id
        {
          get { return _kicker_id; }
          set { _kicker_id = value; }
        }

        /// <summary>
        /// The field is null by default. When no skill is attached, field 2 is omitted.
        /// </summary>
        private Skill _skill = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Skill skill
        {
          get { return _skill; }
          set { _skill = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// UpdateKickers is a single list of the nested UpdatedKicker message.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"UpdateKickers")]
    public class UpdateKickers : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// This is a get-only list that is appended to on read. Each UpdatedKicker is its own
        /// length-prefixed field-1 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<UpdatedKicker> _kickers = new global::System.Collections.Generic.List<UpdatedKicker>();
        [global::ProtoBuf.ProtoMember(1, Name = @"kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<UpdatedKicker> kickers
        {
          get { return _kickers; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

        /// <summary>
        /// The class is nested in C# as UpdateKickers.UpdatedKicker, and its contract name is
        /// UpdatedKicker. It carries seven required fields.
        /// </summary>
        [global::System.Serializable]
        [global::ProtoBuf.ProtoContract(Name = @"UpdatedKicker")]
        public class UpdatedKicker : global::ProtoBuf.IExtensible
        {
            private int _kicker_id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"kicker_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int kicker_id
            {
              get { return _kicker_id; }
              set { _kicker_id = value; }
            }

            /// <summary>
            /// As a float with FixedSize, stamina always takes four bytes, as it does in
            /// InjuryKicker.
            /// </summary>
            private float _stamina;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"stamina", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float stamina
            {
              get { return _stamina; }
              set { _stamina = value; }
            }

            /// <summary>
            /// reds and disqual are independent ints, both always written.
            /// </summary>
            private int _reds;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"reds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int reds
            {
              get { return _reds; }
              set { _reds = value; }
            }

            private int _disqual;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"disqual", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int disqual
            {
              get { return _disqual; }
              set { _disqual = value; }
            }

            /// <summary>
            /// The initializer is NONE, and because the field is required NONE is still sent.
            /// </summary>
            private InjuryType _injury = InjuryType.NONE;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"injury", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public InjuryType injury
            {
              get { return _injury; }
              set { _injury = value; }
            }

            /// <summary>
            /// position and current_position have no initializers, so they start at their type's
            /// default. Both are written as varints under fields 6 and 7, with no check that they
            /// relate.
            /// </summary>
            private Position _position;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public Position position
            {
              get { return _position; }
              set { _position = value; }
            }

            private Position _current_position;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"current_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public Position current_position
            {
              get { return _current_position; }
              set { _current_position = value; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// WithdrawBuildingResource has a required building id and resource type, and an optional
    /// Int64ValueAndDelta under resource.
    /// </summary>
    [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"WithdrawBuildingResource")]
    public class WithdrawBuildingResource : global::ProtoBuf.IExtensible
    {
        private int _building_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"building_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int building_id
        {
          get { return _building_id; }
          set { _building_id = value; }
        }

        /// <summary>
        /// The initializer is MONEY, and IsRequired writes it on every serialize, including when it
        /// is MONEY, unlike the optional TransferKicker.price_type.
        /// </summary>
        private ResourceType _resource_type = ResourceType.MONEY;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"resource_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResourceType resource_type
        {
          get { return _resource_type; }
          set { _resource_type = value; }
        }

        /// <summary>
        /// The field is optional, so when it is null field 3 is omitted and a reader keeps null.
        /// </summary>
        private Int64ValueAndDelta _resource = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"resource", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta resource
        {
          get { return _resource; }
          set { _resource = value; }
        }

        /// <summary>
        /// Field numbers above 3 in a WithdrawBuildingResource message are kept here and re-emitted
        /// on serialize.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
