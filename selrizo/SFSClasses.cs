/*
 * Declares protobuf-net message contracts for profile creation, booster and currency changes,
 * rewards, level-ups, debug resource edits, payment restoring, promos, kickers and their perks.
 * Each class pairs private backing fields with properties whose ProtoMember attributes fix the
 * field number, the wire format and whether a value is always written. Those numbers, not the C#
 * names, are what a sender and a reader must agree on. Messages nest: KickersPromo holds
 * KickersPromoDetails, which holds a list of Kicker, which holds a list of Perk, while Reward and
 * Income carry Int64ValueAndDelta values. Every class implements IExtensible, so fields it does
 * not map are kept and written back out instead of being dropped.
 */
namespace selrizo {
  /// <summary>
  /// Holds a required flag and an optional pack number; nothing here ties the two together, so a
  /// false flag may still travel with a nonzero pack_id.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DoubleBoosters")]
    public class DoubleBoosters : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Backing field for field 1; it starts as false.
        /// </summary>
        private bool _active;

        /// <summary>
        /// IsRequired makes the flag go on the wire even when false. A reader therefore gets an
        /// explicit value rather than relying on the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool active
        {
          get { return _active; }
          set { _active = value; }
        }

        /// <summary>
        /// Starts at zero, which is also the DefaultValue below, so an untouched instance sends
        /// nothing for field 2.
        /// </summary>
        private int _pack_id;

        /// <summary>
        /// Optional with DefaultValue 0, so a pack_id of 0 is skipped on write and a reader leaves
        /// it at 0. Zero and "not sent" therefore look the same. TwosComplement is plain varint:
        /// 300 takes two bytes after the one-byte tag, while any negative int is sign-extended to
        /// ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"pack_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int pack_id
        {
          get { return _pack_id; }
          set { _pack_id = value; }
        }

        /// <summary>
        /// Lazily holds any fields in the incoming data that this class does not map, so they
        /// survive a read-then-write round trip.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this while reading and writing. createIfMissing is true only when
        /// unknown data must be stored, so a message without extra fields never allocates storage.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Same shape as DoubleBoosters, but the second member is a long end_time instead of an int pack
  /// number.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Euro")]
    public class Euro : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required bool for field 1, always written, including when false.
        /// </summary>
        private bool _active;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"active", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool active
        {
          get { return _active; }
          set { _active = value; }
        }

        /// <summary>
        /// Optional long whose DefaultValue is 0, so an end_time of 0 is not sent and an absent
        /// field reads back as 0.
        /// </summary>
        private long _end_time;
        /// <summary>
        /// The unit and epoch of this value are not set by this class; it only moves a signed
        /// 64-bit varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long end_time
        {
          get { return _end_time; }
          set { _end_time = value; }
        }

        /// <summary>
        /// Unknown-field store for Euro, used the same way as in DoubleBoosters.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Wraps a single optional nested message. Readers must check details for null before use, since
  /// an absent field leaves it null.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"KickersPromo")]
    public class KickersPromo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null until set or read from the wire.
        /// </summary>
        private KickersPromoDetails _details;


        /// <summary>
        /// A nested message field (DataFormat.Default) is written as a length-prefixed block. With
        /// DefaultValue(null), a null value writes nothing at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"details", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public KickersPromoDetails details
        {
          get { return _details; }
          set { _details = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Promo payload: required pack and end time plus a repeated list of Kicker messages.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"KickersPromoDetails")]
    public class KickersPromoDetails : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Always written, even when 0, because it is marked required. The same name is a long in
        /// RestorePayment; on the wire both are varints, so non-negative values in int range read
        /// the same either way.
        /// </summary>
        private int _pack_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"pack_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int pack_id
        {
          get { return _pack_id; }
          set { _pack_id = value; }
        }

        /// <summary>
        /// Required, so a zero end_time is still written.
        /// </summary>
        private long _end_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long end_time
        {
          get { return _end_time; }
          set { _end_time = value; }
        }

        /// <summary>
        /// The list is created once and never replaced, since the property has no setter.
        /// protobuf-net adds decoded items to this same instance, so reading into a reused object
        /// appends to whatever it already holds.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Kicker> _kickers = new global::System.Collections.Generic.List<Kicker>();
        /// <summary>
        /// Repeated field 3: each Kicker becomes its own length-prefixed entry under tag 3, and an
        /// empty list writes nothing. Order on the wire follows list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Kicker> kickers
        {
          get { return _kickers; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Two required signed 64-bit counters; both are always written, including zero.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"BoostersChange")]
    public class BoostersChange : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Backing field for field 1, a signed 64-bit varint.
        /// </summary>
        private long _boosters;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"boosters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long boosters
        {
          get { return _boosters; }
          set { _boosters = value; }
        }

        /// <summary>
        /// A negative delta is allowed by the type. As TwosComplement varint it costs ten bytes,
        /// while a small positive value such as 5 costs one.
        /// </summary>
        private long _delta;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"delta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long delta
        {
          get { return _delta; }
          set { _delta = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Carries two required long totals side by side; both go out on every write.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"PaymentBoostersChange")]
    public class PaymentBoostersChange : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Field 1. Since it is required, a 0 is written explicitly rather than omitted.
        /// </summary>
        private long _profile_boosters;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"profile_boosters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long profile_boosters
        {
          get { return _profile_boosters; }
          set { _profile_boosters = value; }
        }

        /// <summary>
        /// Field 2, encoded the same way as profile_boosters.
        /// </summary>
        private long _vip_boosters;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"vip_boosters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long vip_boosters
        {
          get { return _vip_boosters; }
          set { _vip_boosters = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Up to seven optional Int64ValueAndDelta parts, numbered 1 to 7. Any part left null is not
  /// written and reads back as null, so consumers must null-check each one before use.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Reward")]
    public class Reward : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Field 1. Each of these members is a separate nested message, so setting only money
        /// writes a single length-prefixed block.
        /// </summary>
        private Int64ValueAndDelta _money;

        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta money
        {
          get { return _money; }
          set { _money = value; }
        }

        /// <summary>
        /// Field 2, optional nested value, null when absent.
        /// </summary>
        private Int64ValueAndDelta _xp;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"xp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta xp
        {
          get { return _xp; }
          set { _xp = value; }
        }

        /// <summary>
        /// Field 3. Note that this is a nested message here, whereas BoostersChange and
        /// DebugResources hold boosters as a plain long.
        /// </summary>
        private Int64ValueAndDelta _boosters;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"boosters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta boosters
        {
          get { return _boosters; }
          set { _boosters = value; }
        }

        /// <summary>
        /// Field 4, optional nested value.
        /// </summary>
        private Int64ValueAndDelta _points;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"points", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta points
        {
          get { return _points; }
          set { _points = value; }
        }

        /// <summary>
        /// Field 5, optional nested value.
        /// </summary>
        private Int64ValueAndDelta _manager_xp;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"manager_xp", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta manager_xp
        {
          get { return _manager_xp; }
          set { _manager_xp = value; }
        }

        /// <summary>
        /// Field 6, optional nested value; PaymentBoostersChange carries a field of the same name
        /// as a plain long.
        /// </summary>
        private Int64ValueAndDelta _vip_boosters;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"vip_boosters", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta vip_boosters
        {
          get { return _vip_boosters; }
          set { _vip_boosters = value; }
        }

        /// <summary>
        /// Field 7, optional nested value; DebugResources carries union_points as a plain long.
        /// </summary>
        private Int64ValueAndDelta _union_points;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"union_points", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Int64ValueAndDelta union_points
        {
          get { return _union_points; }
          set { _union_points = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Three optional strings. Each starts equal to its DefaultValue, so a value left as constructed
  /// is not written and an absent field leaves the constructed value in place.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"CreateProfileRequest")]
    public class CreateProfileRequest : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// The initializer and the DefaultValue attribute must match. Otherwise an unset field
        /// would read back differently from a value that was skipped on write.
        /// </summary>
        private string _language = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"language", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string language
        {
          get { return _language; }
          set { _language = value; }
        }

        /// <summary>
        /// Field 2, handled like language.
        /// </summary>
        private string _country = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"country", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string country
        {
          get { return _country; }
          set { _country = value; }
        }

        /// <summary>
        /// Field 3, handled like language.
        /// </summary>
        private string _device_model = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"device_model", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string device_model
        {
          get { return _device_model; }
          set { _device_model = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Maps only field numbers 1 and 3. Any field 2 that arrives is not bound to a property and lands
  /// in the extension object instead.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"ExchangeBoosters")]
    public class ExchangeBoosters : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Required long amount, always written.
        /// </summary>
        private long _currency;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"currency", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long currency
        {
          get { return _currency; }
          set { _currency = value; }
        }

        /// <summary>
        /// The enum is encoded as a varint of its underlying value. A number with no named
        /// ResourceType member still deserializes into this field as that raw value.
        /// </summary>
        private ResourceType _type;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResourceType type
        {
          get { return _type; }
          set { _type = value; }
        }

        /// <summary>
        /// Unknown-field store; this is where an incoming field 2 is kept.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Three required values plus an optional xp_left that is omitted when 0.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"LevelUpResponse")]
    public class LevelUpResponse : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Field 1, required long, written even when 0.
        /// </summary>
        private long _end_time;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"end_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long end_time
        {
          get { return _end_time; }
          set { _end_time = value; }
        }

        /// <summary>
        /// Field 2, required int.
        /// </summary>
        private int _id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        /// <summary>
        /// Field 3, required int.
        /// </summary>
        private int _level;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        /// <summary>
        /// Starts at the same 0 as its DefaultValue, so a freshly built response writes only fields
        /// 1 to 3.
        /// </summary>
        private long _xp_left = default(long);
        /// <summary>
        /// Optional, so a reader cannot tell an xp_left of 0 from a message that left it out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"xp_left", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long xp_left
        {
          get { return _xp_left; }
          set { _xp_left = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Every member is optional with a zero, false or null default, so a sender writes only the
  /// entries it changed. A reader sees 0 or false for everything else, and so cannot tell "set to
  /// zero" from "not sent".
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"DebugResources")]
    public class DebugResources : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Field 1, a long that is omitted when 0.
        /// </summary>
        private long _boosters = default(long);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"boosters", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long boosters
        {
          get { return _boosters; }
          set { _boosters = value; }
        }

        /// <summary>
        /// Field 2, handled like boosters.
        /// </summary>
        private long _xp = default(long);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"xp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long xp
        {
          get { return _xp; }
          set { _xp = value; }
        }

        /// <summary>
        /// Field 3, handled like boosters.
        /// </summary>
        private long _money = default(long);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"money", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long money
        {
          get { return _money; }
          set { _money = value; }
        }

        /// <summary>
        /// Field 4. A bool is one varint byte when true and is not written at all when false.
        /// </summary>
        private bool _reset = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"reset", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool reset
        {
          get { return _reset; }
          set { _reset = value; }
        }

        /// <summary>
        /// Field 5, a flag handled like reset.
        /// </summary>
        private bool _delete = default(bool);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"delete", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool delete
        {
          get { return _delete; }
          set { _delete = value; }
        }

        /// <summary>
        /// Field 6, a flag handled like reset.
        /// </summary>
        private bool _finish_world_tour = default(bool);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"finish_world_tour", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool finish_world_tour
        {
          get { return _finish_world_tour; }
          set { _finish_world_tour = value; }
        }

        /// <summary>
        /// Field 7, a flag handled like reset.
        /// </summary>
        private bool _reset_daily_quests = default(bool);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"reset_daily_quests", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool reset_daily_quests
        {
          get { return _reset_daily_quests; }
          set { _reset_daily_quests = value; }
        }

        /// <summary>
        /// Field 8, an int that is omitted when 0.
        /// </summary>
        private int _vip_level = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"vip_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip_level
        {
          get { return _vip_level; }
          set { _vip_level = value; }
        }

        /// <summary>
        /// The only reference-typed member here, so null (not written) stays distinct from whatever
        /// value the nested common.Int32 carries.
        /// </summary>
        private common.Int32 _speed;
        /// <summary>
        /// Written as a length-prefixed nested message under field 9 when not null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"speed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public common.Int32 speed
        {
          get { return _speed; }
          set { _speed = value; }
        }

        /// <summary>
        /// Field 10, an int that is omitted when 0.
        /// </summary>
        private int _manager_lvl = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"manager_lvl", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int manager_lvl
        {
          get { return _manager_lvl; }
          set { _manager_lvl = value; }
        }

        /// <summary>
        /// Field 11, a flag that is omitted when false.
        /// </summary>
        private bool _cooldown_championship = default(bool);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"cooldown_championship", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool cooldown_championship
        {
          get { return _cooldown_championship; }
          set { _cooldown_championship = value; }
        }

        /// <summary>
        /// Field 12, an int that is omitted when 0.
        /// </summary>
        private int _fans = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"fans", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fans
        {
          get { return _fans; }
          set { _fans = value; }
        }

        /// <summary>
        /// Field 13, a long that is omitted when 0.
        /// </summary>
        private long _union_points = default(long);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"union_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long union_points
        {
          get { return _union_points; }
          set { _union_points = value; }
        }

        /// <summary>
        /// Field 14, an int that is omitted when 0.
        /// </summary>
        private int _rating_points = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"rating_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rating_points
        {
          get { return _rating_points; }
          set { _rating_points = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// Two required members: a string identifier and a long pack number.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"RestorePayment")]
    public class RestorePayment : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// No initializer, so it is null until assigned or read.
        /// </summary>
        private string _receipt_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"receipt_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string receipt_id
        {
          get { return _receipt_id; }
          set { _receipt_id = value; }
        }

        /// <summary>
        /// Field 2 as long. Peers that send pack_id as int still match for non-negative values,
        /// because both use the same varint encoding.
        /// </summary>
        private long _pack_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"pack_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long pack_id
        {
          get { return _pack_id; }
          set { _pack_id = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// All three members are required: an enum kind, a nested value and a string.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Income")]
    public class Income : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Same enum encoding as in ExchangeBoosters; an unnamed number is carried through as is.
        /// </summary>
        private ResourceType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public ResourceType type
        {
          get { return _type; }
          set { _type = value; }
        }

        /// <summary>
        /// Required nested message. Unlike the optional ones in Reward, it has no DefaultValue, so
        /// callers are expected to fill it before writing.
        /// </summary>
        private Int64ValueAndDelta _currency;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Int64ValueAndDelta currency
        {
          get { return _currency; }
          set { _currency = value; }
        }

        /// <summary>
        /// Required string; it starts as null because there is no initializer.
        /// </summary>
        private string _initiator;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"initiator", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string initiator
        {
          get { return _initiator; }
          set { _initiator = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// The largest record here: 29 numbered fields, mostly required scalars, plus two repeated lists
  /// and two optional nested messages. Field numbers from 16 up need a two-byte tag instead of one,
  /// so fields 16 to 29 each cost an extra byte on the wire.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Kicker")]
    public class Kicker : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// Field 1, required int.
        /// </summary>
        private int _number;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int number
        {
          get { return _number; }
          set { _number = value; }
        }

        /// <summary>
        /// Field 2, required int.
        /// </summary>
        private int _country_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"country_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int country_id
        {
          get { return _country_id; }
          set { _country_id = value; }
        }

        /// <summary>
        /// Fields 3 to 6 are four separate required strings, one per name part and language pair.
        /// </summary>
        private string _first_name_ru;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"first_name_ru", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string first_name_ru
        {
          get { return _first_name_ru; }
          set { _first_name_ru = value; }
        }

        /// <summary>
        /// Field 4, required string.
        /// </summary>
        private string _last_name_ru;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"last_name_ru", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string last_name_ru
        {
          get { return _last_name_ru; }
          set { _last_name_ru = value; }
        }

        /// <summary>
        /// Field 5, required string.
        /// </summary>
        private string _first_name_en;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"first_name_en", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string first_name_en
        {
          get { return _first_name_en; }
          set { _first_name_en = value; }
        }

        /// <summary>
        /// Field 6, required string.
        /// </summary>
        private string _last_name_en;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"last_name_en", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string last_name_en
        {
          get { return _last_name_en; }
          set { _last_name_en = value; }
        }

        /// <summary>
        /// Fields 7 to 10 and 21 all use the Position enum. Each is its own varint, and nothing
        /// here keeps them consistent with one another.
        /// </summary>
        private Position _position;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Position position
        {
          get { return _position; }
          set { _position = value; }
        }

        /// <summary>
        /// Field 8, required Position.
        /// </summary>
        private Position _current_position;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"current_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Position current_position
        {
          get { return _current_position; }
          set { _current_position = value; }
        }

        /// <summary>
        /// Field 9, required Position.
        /// </summary>
        private Position _default_position;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"default_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Position default_position
        {
          get { return _default_position; }
          set { _default_position = value; }
        }

        /// <summary>
        /// Field 10, required Position.
        /// </summary>
        private Position _saved_position;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"saved_position", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Position saved_position
        {
          get { return _saved_position; }
          set { _saved_position = value; }
        }

        /// <summary>
        /// Field 11, required int.
        /// </summary>
        private int _level;
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        /// <summary>
        /// Field 12 is the only floating-point member here.
        /// </summary>
        private float _stamina;
        /// <summary>
        /// FixedSize writes the float as four raw bytes after its tag, whatever its value, so 0 and
        /// 99.5 cost the same.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"stamina", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        public float stamina
        {
          get { return _stamina; }
          set { _stamina = value; }
        }

        /// <summary>
        /// Field 13, required int.
        /// </summary>
        private int _talent;
        [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"talent", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int talent
        {
          get { return _talent; }
          set { _talent = value; }
        }

        /// <summary>
        /// Required nested message with no initializer, so it stays null until assigned or read.
        /// </summary>
        private Skill _skill;
        [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public Skill skill
        {
          get { return _skill; }
          set { _skill = value; }
        }

        /// <summary>
        /// Optional companion to skill. When null it is not written, and after a read it stays null
        /// if absent.
        /// </summary>
        private Skill _extra_skill = null;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"extra_skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Skill extra_skill
        {
          get { return _extra_skill; }
          set { _extra_skill = value; }
        }

        /// <summary>
        /// Field 16 enum, encoded as a varint behind a two-byte tag.
        /// </summary>
        private InjuryType _injury;
        [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"injury", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public InjuryType injury
        {
          get { return _injury; }
          set { _injury = value; }
        }

        /// <summary>
        /// Field 17, required long, written even when 0.
        /// </summary>
        private long _injury_update_time;
        [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"injury_update_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long injury_update_time
        {
          get { return _injury_update_time; }
          set { _injury_update_time = value; }
        }

        /// <summary>
        /// Field 18, required int.
        /// </summary>
        private int _disqual;
        [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"disqual", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int disqual
        {
          get { return _disqual; }
          set { _disqual = value; }
        }

        /// <summary>
        /// Field 19, required int.
        /// </summary>
        private int _yellows;
        [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"yellows", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int yellows
        {
          get { return _yellows; }
          set { _yellows = value; }
        }

        /// <summary>
        /// Field 20, required int.
        /// </summary>
        private int _reds;
        [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"reds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int reds
        {
          get { return _reds; }
          set { _reds = value; }
        }

        /// <summary>
        /// Field 21 reuses the Position enum for a combination value.
        /// </summary>
        private Position _combination;
        [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name = @"combination", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public Position combination
        {
          get { return _combination; }
          set { _combination = value; }
        }

        /// <summary>
        /// Field 22, required int.
        /// </summary>
        private int _skill_points;
        [global::ProtoBuf.ProtoMember(22, IsRequired = true, Name = @"skill_points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int skill_points
        {
          get { return _skill_points; }
          set { _skill_points = value; }
        }

        /// <summary>
        /// Field 23, required long, always written even when 0.
        /// </summary>
        private long _training_end_date;
        [global::ProtoBuf.ProtoMember(23, IsRequired = true, Name = @"training_end_date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long training_end_date
        {
          get { return _training_end_date; }
          set { _training_end_date = value; }
        }

        /// <summary>
        /// Field 24, required long.
        /// </summary>
        private long _price;
        [global::ProtoBuf.ProtoMember(24, IsRequired = true, Name = @"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public long price
        {
          get { return _price; }
          set { _price = value; }
        }

        /// <summary>
        /// A fixed instance, like the kicker list in KickersPromoDetails: decoding appends Perk
        /// entries, each as its own length-prefixed block under tag 25.
        /// </summary>
        private readonly global::System.Collections.Generic.List<Perk> _perks = new global::System.Collections.Generic.List<Perk>();
        [global::ProtoBuf.ProtoMember(25, Name = @"perks", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<Perk> perks
        {
          get { return _perks; }
        }

        /// <summary>
        /// Ints in a repeated field without IsPacked are written one per tag. Three entries of 5
        /// under field 26 take a two-byte tag plus one value byte each, so nine bytes in total.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _head_parts = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(26, Name = @"head_parts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> head_parts
        {
          get { return _head_parts; }
        }

        /// <summary>
        /// Optional nested message, null when absent, and written only when set.
        /// </summary>
        private MasterClass _master_class = null;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name = @"master_class", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MasterClass master_class
        {
          get { return _master_class; }
          set { _master_class = value; }
        }

        /// <summary>
        /// The id is field 28, near the end; the field number, not its position in the class,
        /// decides where it goes on the wire.
        /// </summary>
        private int _id;
        [global::ProtoBuf.ProtoMember(28, IsRequired = true, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }

        /// <summary>
        /// Field 29, required int.
        /// </summary>
        private int _rarity;
        [global::ProtoBuf.ProtoMember(29, IsRequired = true, Name = @"rarity", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int rarity
        {
          get { return _rarity; }
          set { _rarity = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  /// <summary>
  /// A single perk entry for Kicker.perks: an enum kind and a level, both required.
  /// </summary>
  [global::System.Serializable]
    [global::ProtoBuf.ProtoContract(Name = @"Perk")]
    public class Perk : global::ProtoBuf.IExtensible
    {

        /// <summary>
        /// An enum varint. A number with no named PerkType member is still stored as its raw value.
        /// </summary>
        private PerkType _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public PerkType type
        {
          get { return _type; }
          set { _type = value; }
        }

        /// <summary>
        /// Field 2, required int.
        /// </summary>
        private int _level;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int level
        {
          get { return _level; }
          set { _level = value; }
        }

        /// <summary>
        /// Unknown-field store, used the same way as in the other messages here.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
