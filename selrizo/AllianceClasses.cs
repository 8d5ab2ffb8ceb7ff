/*
 * Defines the protobuf-net message contracts the game exchanges for alliances, chat, building,
 * championship results, rating updates and login notifications. Each class is a passive data
 * holder: a private field backs each public property, and the ProtoMember tag fixes where the
 * value sits on the wire, not the declaration order or the property name. Messages nest by
 * reference, so ChatMessage, LoginNotifications and PromoNotification carry other contracts from
 * this namespace as sub-messages. Every class also implements IExtensible and keeps fields it has
 * no member for in a per-instance extension object, so they survive a read followed by a rewrite.
 */
namespace selrizo{

/// <summary>
/// Carries a player id and a ReplyToJoin. Only player_id is required, so a message where reply was
/// never touched is written as tag 1 alone.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"ApproveJoiningToAlliance")]
  public class ApproveJoiningToAlliance : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// IsRequired makes protobuf-net write this value even when it is 0, overriding the usual
    /// skipping of values equal to the default.
    /// </summary>
    private long _player_id;
    /// <summary>
    /// Name only labels the member for schema output and tooling; the binary encoding uses nothing
    /// but the tag number 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    /// <summary>
    /// The initializer has to match the DefaultValue below. The serializer skips the field when it
    /// equals REJECTED, and when tag 2 is absent on read, the instance keeps this initial value.
    /// Example: with reply = REJECTED, nothing is sent for tag 2 and the receiver still sees
    /// REJECTED; any other reply is sent as its enum integer.
    /// </summary>
    private ReplyToJoin _reply = ReplyToJoin.REJECTED;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"reply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(ReplyToJoin.REJECTED)]
    public ReplyToJoin reply
    {
      get { return _reply; }
      set { _reply = value; }
    }
    /// <summary>
    /// Starts null. protobuf-net's Extensible helper creates it on demand when createIfMissing is
    /// true, and stores any unknown fields found while reading so they are written back out
    /// unchanged. The explicit interface implementation keeps this off the message's public
    /// surface.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Pairs a profile id with an AllianceRole, and both tags are required, so a zero id or a
/// zero-valued role is still written. The role travels as its enum's integer value, which ties the
/// wire meaning to the numbering of AllianceRole rather than to its member names.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"ProfileAllianceRole")]
  public class ProfileAllianceRole : global::ProtoBuf.IExtensible
  {
    private long _profile_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"profile_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long profile_id
    {
      get { return _profile_id; }
      set { _profile_id = value; }
    }
    private AllianceRole _role;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public AllianceRole role
    {
      get { return _role; }
      set { _role = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Carries an alliance rating with an initiator id and initiator rating, all three required. Tags
/// 1–3 follow declaration order here, but a peer matches values by tag alone: reordering properties
/// is harmless, while renumbering a tag breaks reading by any peer that keeps the current numbers.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"UpdateRating")]
  public class UpdateRating : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// TwosComplement keeps negative ratings readable, but a negative int costs ten bytes on the
    /// wire. Changing DataFormat changes the bytes, so both ends must use the same setting.
    /// </summary>
    private int _alliance_rating;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_rating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int alliance_rating
    {
      get { return _alliance_rating; }
      set { _alliance_rating = value; }
    }
    private long _initiator_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"initiator_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long initiator_id
    {
      get { return _initiator_id; }
      set { _initiator_id = value; }
    }
    private int _initiator_rating;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"initiator_rating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int initiator_rating
    {
      get { return _initiator_rating; }
      set { _initiator_rating = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds an alliance id and an approval flag, both required. The spelling alliace_id is used in
/// both the Name and the property; the binary form uses only tag 1, so renaming would not change
/// the bytes, but every caller referring to alliace_id would have to follow.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"JoinToAllianceResponse")]
  public class JoinToAllianceResponse : global::ProtoBuf.IExtensible
  {
    private long _alliace_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliace_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliace_id
    {
      get { return _alliace_id; }
      set { _alliace_id = value; }
    }
    /// <summary>
    /// A bool with DataFormat.Default is a varint 0 or 1, and because it is required, false is
    /// still written.
    /// </summary>
    private bool _need_to_approval;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"need_to_approval", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool need_to_approval
    {
      get { return _need_to_approval; }
      set { _need_to_approval = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// building_id and type are required; position_index is the only optional member and falls back to
/// 0.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"BuildRequest")]
  public class BuildRequest : global::ProtoBuf.IExtensible
  {
    private int _building_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"building_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int building_id
    {
      get { return _building_id; }
      set { _building_id = value; }
    }
    private BuildType _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public BuildType type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// A value of 0 is skipped on write and restored by the initializer on read. As a result,
    /// position 0 and an omitted position look the same to the receiver.
    /// </summary>
    private int _position_index = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"position_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int position_index
    {
      get { return _position_index; }
      set { _position_index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds a tour number, two team names and two scores, all required. No range checks happen here: a
/// 3–1 result is simply self_team_score = 3 and opponent_team_score = 1.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"ChampionshipMatchResult")]
  public class ChampionshipMatchResult : global::ProtoBuf.IExtensible
  {
    private int _tour_number;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tour_number", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tour_number
    {
      get { return _tour_number; }
      set { _tour_number = value; }
    }
    /// <summary>
    /// Strings with DataFormat.Default are written as length-prefixed UTF-8.
    /// </summary>
    private string _self_team_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"self_team_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string self_team_name
    {
      get { return _self_team_name; }
      set { _self_team_name = value; }
    }
    private string _opponent_team_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"opponent_team_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string opponent_team_name
    {
      get { return _opponent_team_name; }
      set { _opponent_team_name = value; }
    }
    private int _self_team_score;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"self_team_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int self_team_score
    {
      get { return _self_team_score; }
      set { _self_team_score = value; }
    }
    private int _opponent_team_score;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"opponent_team_score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int opponent_team_score
    {
      get { return _opponent_team_score; }
      set { _opponent_team_score = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Wraps two nested contracts, a Championship and a Reward, both at required tags. Each one is
/// embedded as a length-delimited sub-message whose inner fields are encoded by its own contract.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"CompleteChampionshipTourResponse")]
  public class CompleteChampionshipTourResponse : global::ProtoBuf.IExtensible
  {
    private Championship _championship;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"championship", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Championship championship
    {
      get { return _championship; }
      set { _championship = value; }
    }
    private Reward _reward;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Reward reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds a ChatMessageType and the message text, both required. Unlike CommonChatMessage, it has no
/// sender id, display name or date fields.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"ChatRequest")]
  public class ChatRequest : global::ProtoBuf.IExtensible
  {
    private ChatMessageType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatMessageType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _message;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string message
    {
      get { return _message; }
      set { _message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds a required type plus four optional sub-message slots at tags 2–5, each defaulting to null
/// and omitted while null. An entry that fills only common_message therefore costs just tags 1 and
/// 2. The class does not link type to any slot, so after reading, any combination of slots may be
/// non-null, and each one needs its own null check.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"ChatMessage")]
  public class ChatMessage : global::ProtoBuf.IExtensible
  {
    private ChatMessageType _type;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ChatMessageType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private CommonChatMessage _common_message = default(CommonChatMessage);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"common_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public CommonChatMessage common_message
    {
      get { return _common_message; }
      set { _common_message = value; }
    }
    private AdsChatMessage _ads_message = default(AdsChatMessage);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"ads_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AdsChatMessage ads_message
    {
      get { return _ads_message; }
      set { _ads_message = value; }
    }
    private AllianceEventMessage _alliance_event_message = default(AllianceEventMessage);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"alliance_event_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AllianceEventMessage alliance_event_message
    {
      get { return _alliance_event_message; }
      set { _alliance_event_message = value; }
    }
    private AllianceChatMessage _alliance_message = default(AllianceChatMessage);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"alliance_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public AllianceChatMessage alliance_message
    {
      get { return _alliance_message; }
      set { _alliance_message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Alliance id, event type, member name and date are required; tshirt and new_role are optional.
/// Tags run 1, 2, 3, 5, 6, 7 with no member for tag 4, so a tag-4 field from a peer ends up in the
/// extension object instead of a property.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"AllianceEventMessage")]
  public class AllianceEventMessage : global::ProtoBuf.IExtensible
  {
    private long _alliance_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliance_id
    {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }
    private AllianceEventType _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public AllianceEventType type
    {
      get { return _type; }
      set { _type = value; }
    }
    private string _member_name;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"member_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string member_name
    {
      get { return _member_name; }
      set { _member_name = value; }
    }
    /// <summary>
    /// A long carried as a plain varint; this class sets no unit or epoch for it.
    /// </summary>
    private long _date;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long date
    {
      get { return _date; }
      set { _date = value; }
    }
    private Tshirt _tshirt = default(Tshirt);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"tshirt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Tshirt tshirt
    {
      get { return _tshirt; }
      set { _tshirt = value; }
    }
    /// <summary>
    /// The serializer writes this only when it differs from A_MEMEBER, the value given in
    /// DefaultValue.
    /// </summary>
    private AllianceRole _new_role;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"new_role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(AllianceRole.A_MEMEBER)]
    public AllianceRole new_role
    {
      get { return _new_role; }
      set { _new_role = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds the alliance id at tag 1 and a CommonChatMessage at tag 2, both required. AdsChatMessage
/// also holds a CommonChatMessage but at tag 1, so the two wrappers are not interchangeable on the
/// wire even though both contain one.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"AllianceChatMessage")]
  public class AllianceChatMessage : global::ProtoBuf.IExtensible
  {
    private long _alliance_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliance_id
    {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }
    private CommonChatMessage _common_message;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"common_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonChatMessage common_message
    {
      get { return _common_message; }
      set { _common_message = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Sender id, display name, text and date form the required core that AllianceChatMessage,
/// AdsChatMessage and ChatMessage embed. tshirt is its only optional part and is left out while
/// null.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"CommonChatMessage")]
  public class CommonChatMessage : global::ProtoBuf.IExtensible
  {
    private long _sender_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sender_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long sender_id
    {
      get { return _sender_id; }
      set { _sender_id = value; }
    }
    private string _sender_display_name;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sender_display_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string sender_display_name
    {
      get { return _sender_display_name; }
      set { _sender_display_name = value; }
    }
    private string _text;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string text
    {
      get { return _text; }
      set { _text = value; }
    }
    private long _date;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"date", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long date
    {
      get { return _date; }
      set { _date = value; }
    }
    /// <summary>
    /// The setter stores whatever reference it is given, so the Tshirt instance is shared with the
    /// caller that set it.
    /// </summary>
    private Tshirt _tshirt = default(Tshirt);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"tshirt", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Tshirt tshirt
    {
      get { return _tshirt; }
      set { _tshirt = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Embeds a CommonChatMessage and adds an alliance id, a title, min_manager_level and an
/// AllianceEmblem, all required. min_manager_level is only carried here; this class compares it
/// against nothing.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"AdsChatMessage")]
  public class AdsChatMessage : global::ProtoBuf.IExtensible
  {
    private CommonChatMessage _common_message;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"common_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public CommonChatMessage common_message
    {
      get { return _common_message; }
      set { _common_message = value; }
    }
    private long _alliance_id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliance_id
    {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }
    private string _alliance_title;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"alliance_title", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string alliance_title
    {
      get { return _alliance_title; }
      set { _alliance_title = value; }
    }
    private int _min_manager_level;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"min_manager_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int min_manager_level
    {
      get { return _min_manager_level; }
      set { _min_manager_level = value; }
    }
    private AllianceEmblem _emblem;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"emblem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AllianceEmblem emblem
    {
      get { return _emblem; }
      set { _emblem = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// The role here is of type Role, not AllianceRole as in ProfileAllianceRole and
/// AllianceEventMessage. Values cannot pass between them without an explicit cast.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"AssignRoleRequest")]
  public class AssignRoleRequest : global::ProtoBuf.IExtensible
  {
    private long _player_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long player_id
    {
      get { return _player_id; }
      set { _player_id = value; }
    }
    private Role _role;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"role", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Role role
    {
      get { return _role; }
      set { _role = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Its one member is chat_delimiter, an optional string whose initializer and DefaultValue are both
/// "|". A Constants message holding "|" writes no bytes for it, and a reader that finds no tag 1
/// keeps "|".
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"Constants")]
  public class Constants : global::ProtoBuf.IExtensible
  {
    private string _chat_delimiter = "|";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chat_delimiter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("|")]
    public string chat_delimiter
    {
      get { return _chat_delimiter; }
      set { _chat_delimiter = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Pairs a 32-bit value with a delta, both required. Nothing here derives one from the other, so
/// whoever fills it sets both. Under TwosComplement, a delta of -5 is written as a ten-byte varint,
/// while 5 takes a single byte.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"Int32ValueAndDelta")]
  public class Int32ValueAndDelta : global::ProtoBuf.IExtensible
  {
    private int _value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private int _delta;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"delta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int delta
    {
      get { return _delta; }
      set { _delta = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Same tags as Int32ValueAndDelta with long fields. Because int32 and int64 share the varint wire
/// encoding, bytes written from the 32-bit class read correctly into this one; the reverse holds
/// only while each value fits in 32 bits.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"Int64ValueAndDelta")]
  public class Int64ValueAndDelta : global::ProtoBuf.IExtensible
  {
    private long _value;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long value
    {
      get { return _value; }
      set { _value = value; }
    }
    private long _delta;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"delta", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long delta
    {
      get { return _delta; }
      set { _delta = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Groups notification data: two optional bools, three optional sub-messages, a required
/// transfers_updated flag and an optional match id. Tags run 1, 2 and 4–8, with no member for tag
/// 3. Every optional member is omitted at its default, so a message left at defaults apart from
/// transfers_updated writes only tag 6.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"LoginNotifications")]
  public class LoginNotifications : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// An optional bool defaults to false, so only true is written, and an absent tag reads back as
    /// false from the initializer.
    /// </summary>
    private bool _season_change = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"season_change", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool season_change
    {
      get { return _season_change; }
      set { _season_change = value; }
    }
    private JoiningToAlliance _joining_to_alliance = default(JoiningToAlliance);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"joining_to_alliance", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public JoiningToAlliance joining_to_alliance
    {
      get { return _joining_to_alliance; }
      set { _joining_to_alliance = value; }
    }
    private PromoNotification _promo_notification = default(PromoNotification);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"promo_notification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PromoNotification promo_notification
    {
      get { return _promo_notification; }
      set { _promo_notification = value; }
    }
    private PvPTournamentNotification _tournament_notification = default(PvPTournamentNotification);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"tournament_notification", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public PvPTournamentNotification tournament_notification
    {
      get { return _tournament_notification; }
      set { _tournament_notification = value; }
    }
    /// <summary>
    /// This is the one required member here, so its tag is present even when the value is false.
    /// </summary>
    private bool _transfers_updated;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"transfers_updated", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool transfers_updated
    {
      get { return _transfers_updated; }
      set { _transfers_updated = value; }
    }
    private bool _apps_flyer_confirm = default(bool);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"apps_flyer_confirm", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool apps_flyer_confirm
    {
      get { return _apps_flyer_confirm; }
      set { _apps_flyer_confirm = value; }
    }
    /// <summary>
    /// -1 is both the initializer and the DefaultValue, so -1 is never written and an absent tag 8
    /// reads as -1. Any other id, for example 42 or even 0, differs from the default and is written
    /// as tag 8 with its varint.
    /// </summary>
    private long _pvp_match_id_to_restore = -1L;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"pvp_match_id_to_restore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(-1L)]
    public long pvp_match_id_to_restore
    {
      get { return _pvp_match_id_to_restore; }
      set { _pvp_match_id_to_restore = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds an alliance id and a ReplyToJoin, both required and carried inside LoginNotifications.
/// Unlike ApproveJoiningToAlliance, reply has no DefaultValue here, so it is written even when it
/// is REJECTED.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"JoiningToAlliance")]
  public class JoiningToAlliance : global::ProtoBuf.IExtensible
  {
    private long _alliance_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"alliance_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long alliance_id
    {
      get { return _alliance_id; }
      set { _alliance_id = value; }
    }
    private ReplyToJoin _reply;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public ReplyToJoin reply
    {
      get { return _reply; }
      set { _reply = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds a tournament id, a points total and a Stage, all required; no bounds are enforced on
/// points here.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"PvPTournamentNotification")]
  public class PvPTournamentNotification : global::ProtoBuf.IExtensible
  {
    private int _tournament_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tournament_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tournament_id
    {
      get { return _tournament_id; }
      set { _tournament_id = value; }
    }
    private int _points;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"points", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int points
    {
      get { return _points; }
      set { _points = value; }
    }
    private Stage _stage;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"stage", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public Stage stage
    {
      get { return _stage; }
      set { _stage = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }


/// <summary>
/// Holds four optional promo slots, each null by default and omitted while null. three_kickers and
/// mini_pack share the KickersPromo type but sit at tags 3 and 4, so the tag, not the type, tells a
/// reader which slot a KickersPromo belongs to.
/// </summary>
[global::System.Serializable,ProtoBuf.ProtoContract(Name=@"PromoNotification")]
  public class PromoNotification : global::ProtoBuf.IExtensible
  {
    private DoubleBoosters _double_boosters = default(DoubleBoosters);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"double_boosters", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public DoubleBoosters double_boosters
    {
      get { return _double_boosters; }
      set { _double_boosters = value; }
    }
    private Euro _euro = default(Euro);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"euro", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public Euro euro
    {
      get { return _euro; }
      set { _euro = value; }
    }
    private KickersPromo _three_kickers = default(KickersPromo);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"three_kickers", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KickersPromo three_kickers
    {
      get { return _three_kickers; }
      set { _three_kickers = value; }
    }
    private KickersPromo _mini_pack = default(KickersPromo);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mini_pack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public KickersPromo mini_pack
    {
      get { return _mini_pack; }
      set { _mini_pack = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
