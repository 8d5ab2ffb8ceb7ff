/*
 * Declares the protobuf-net enums that the game's wire messages use. The selrizo namespace holds
 * alliance roles, permissions, errors, events and sorting, building requests and errors, card and
 * chat message kinds, and head parts. The common namespace holds the protocol version, auth type,
 * sort order and kick reason. Each member's ProtoEnum attribute repeats its C# value as the wire
 * number, and that number is what is sent, so the attribute and the C# value must stay in step
 * with each other and with the peer's schema.
 */
using System;
using ProtoBuf;
namespace selrizo
{
  /// <summary>
  /// The role numbers are not consecutive. A_MEMEBER is the only member equal to 0, so an unset
  /// AllianceRole field and default(AllianceRole) both hold A_MEMEBER.
  /// </summary>
  [ProtoContract(Name=@"AllianceRole")]
  public enum AllianceRole
  {

    [ProtoEnum(Name=@"A_OWNER", Value=255)]
    A_OWNER = 255
      , 
    [ProtoEnum(Name=@"A_ADMIN", Value=254)]
    A_ADMIN = 254
      , 
    [ProtoEnum(Name=@"A_MODERATOR", Value=112)]
    A_MODERATOR = 112
      , 
    [ProtoEnum(Name=@"A_MEMEBER", Value=0)]
    A_MEMEBER = 0
  }

  /// <summary>
  /// Each value is a distinct power of two from 1 to 128, so several permissions can be OR-ed into
  /// one int and tested with a mask. For example, SET_ROLE | EVICT_MEMBER is 130, and 130 &amp; 2
  /// is nonzero. The enum has neither a Flags attribute nor a zero member, so a combined value or
  /// an empty set matches no single named member.
  /// </summary>
  [ProtoContract(Name=@"AlliancePermissions")]
  public enum AlliancePermissions
  {

    [ProtoEnum(Name=@"DISBAND_ALLIANCE", Value=1)]
    DISBAND_ALLIANCE = 1
      , 
    [ProtoEnum(Name=@"SET_ROLE", Value=2)]
    SET_ROLE = 2
      , 
    [ProtoEnum(Name=@"CHANGE_SETTINGS", Value=4)]
    CHANGE_SETTINGS = 4
      , 
    [ProtoEnum(Name=@"REJECT_MEMBERSHIP", Value=8)]
    REJECT_MEMBERSHIP = 8
      , 
    [ProtoEnum(Name=@"APROVE_MEMBERSHIP", Value=16)]
    APROVE_MEMBERSHIP = 16
      , 
    [ProtoEnum(Name=@"GIVE_ADS", Value=32)]
    GIVE_ADS = 32
      , 
    [ProtoEnum(Name=@"PUBLISH_NEWS", Value=64)]
    PUBLISH_NEWS = 64
      , 
    [ProtoEnum(Name=@"EVICT_MEMBER", Value=128)]
    EVICT_MEMBER = 128
  }

  /// <summary>
  /// These codes start at 1 and do not reach the 10001 to 10010 block of CommonError or the 11001
  /// to 11010 block of BuildErrorCode, so a numeric code falls in only one of these ranges.
  /// </summary>
  [ProtoContract(Name=@"AllianceError")]
  public enum AllianceError
  {

    [ProtoEnum(Name=@"ALLIANCE_ALREADY_EXISTS", Value=1)]
    ALLIANCE_ALREADY_EXISTS = 1
      , 
    [ProtoEnum(Name=@"PLAYER_ALREADY_IN_ALLIANCE", Value=2)]
    PLAYER_ALREADY_IN_ALLIANCE = 2
      , 
    [ProtoEnum(Name=@"NOT_ENOUGHT_PERMISSIONS", Value=3)]
    NOT_ENOUGHT_PERMISSIONS = 3
      , 
    [ProtoEnum(Name=@"MAX_MEMBERS_LIMIT", Value=4)]
    MAX_MEMBERS_LIMIT = 4
      , 
    [ProtoEnum(Name=@"EXCEED_LIMIT_ON_ADS", Value=5)]
    EXCEED_LIMIT_ON_ADS = 5
      , 
    [ProtoEnum(Name=@"HAS_MEMBERS", Value=6)]
    HAS_MEMBERS = 6
  }

  [ProtoContract(Name=@"AllianceEventType")]
  public enum AllianceEventType
  {

    [ProtoEnum(Name=@"MEMBER_JOIN", Value=1)]
    MEMBER_JOIN = 1
      , 
    [ProtoEnum(Name=@"MEMBER_LEAVE", Value=2)]
    MEMBER_LEAVE = 2
      , 
    [ProtoEnum(Name=@"MEMBER_ROLE_CHANGED", Value=3)]
    MEMBER_ROLE_CHANGED = 3
  }

  [ProtoContract(Name=@"AllianceSortProperty")]
  public enum AllianceSortProperty
  {

    [ProtoEnum(Name=@"creation_date", Value=1)]
    creation_date = 1
      , 
    [ProtoEnum(Name=@"points", Value=2)]
    points = 2
  }

  /// <summary>
  /// The codes run from 11001 to 11010 with no gaps. Keeping them in this block keeps them apart
  /// from CommonError's 10001 to 10010.
  /// </summary>
  [ProtoContract(Name=@"BuildErrorCode")]
  public enum BuildErrorCode
  {

    [ProtoEnum(Name=@"UNKNOWN_BUILDING", Value=11001)]
    UNKNOWN_BUILDING = 11001
      , 
    [ProtoEnum(Name=@"NOT_ENOUGH_BUILDERS", Value=11002)]
    NOT_ENOUGH_BUILDERS = 11002
      , 
    [ProtoEnum(Name=@"BUILDING_NOT_IN_PROGRESS", Value=11003)]
    BUILDING_NOT_IN_PROGRESS = 11003
      , 
    [ProtoEnum(Name=@"BUILDING_ALREADY_IN_PROGRESS", Value=11004)]
    BUILDING_ALREADY_IN_PROGRESS = 11004
      , 
    [ProtoEnum(Name=@"NO_BULDERS_AT_ALL", Value=11005)]
    NO_BULDERS_AT_ALL = 11005
      , 
    [ProtoEnum(Name=@"UNKNOWN_REQUEST_TYPE", Value=11006)]
    UNKNOWN_REQUEST_TYPE = 11006
      , 
    [ProtoEnum(Name=@"LOW_FANS_COUNT", Value=11007)]
    LOW_FANS_COUNT = 11007
      , 
    [ProtoEnum(Name=@"LOW_STADIUM_LEVEL", Value=11008)]
    LOW_STADIUM_LEVEL = 11008
      , 
    [ProtoEnum(Name=@"MORE_THAN_ONE_RESOURCE", Value=11009)]
    MORE_THAN_ONE_RESOURCE = 11009
      , 
    [ProtoEnum(Name=@"NO_CONFIGURED_RESOURCES", Value=11010)]
    NO_CONFIGURED_RESOURCES = 11010
  }

  /// <summary>
  /// No member is 0, so default(BuildType) and an unset field of this type hold a value that names
  /// no member.
  /// </summary>
  [ProtoContract(Name=@"BuildType")]
  public enum BuildType
  {

    [ProtoEnum(Name=@"Build", Value=1)]
    Build = 1
      , 
    [ProtoEnum(Name=@"Boost", Value=2)]
    Boost = 2
      , 
    [ProtoEnum(Name=@"Cancel", Value=3)]
    Cancel = 3
  }

  [ProtoContract(Name=@"CardType")]
  public enum CardType
  {

    [ProtoEnum(Name=@"YELLOW", Value=1)]
    YELLOW = 1
      , 
    [ProtoEnum(Name=@"RED", Value=2)]
    RED = 2
  }

  [ProtoContract(Name=@"ChatMessageType")]
  public enum ChatMessageType
  {

    [ProtoEnum(Name=@"COMMON", Value=1)]
    COMMON = 1
      , 
    [ProtoEnum(Name=@"PVP", Value=2)]
    PVP = 2
      , 
    [ProtoEnum(Name=@"ALLIANCE", Value=3)]
    ALLIANCE = 3
      , 
    [ProtoEnum(Name=@"ALLIANCE_ADS", Value=4)]
    ALLIANCE_ADS = 4
      , 
    [ProtoEnum(Name=@"ALLIANCE_EVENT", Value=5)]
    ALLIANCE_EVENT = 5
  }

  [ProtoContract(Name=@"CommonError")]
  public enum CommonError
  {

    [ProtoEnum(Name=@"MAX_LEVEL", Value=10001)]
    MAX_LEVEL = 10001
      , 
    [ProtoEnum(Name=@"NOT_ENOUGH_MONEY", Value=10002)]
    NOT_ENOUGH_MONEY = 10002
      , 
    [ProtoEnum(Name=@"NOT_ENOUGH_BOOSTERS", Value=10003)]
    NOT_ENOUGH_BOOSTERS = 10003
      , 
    [ProtoEnum(Name=@"LOW_MANAGER_LEVEL", Value=10004)]
    LOW_MANAGER_LEVEL = 10004
      , 
    [ProtoEnum(Name=@"LOW_XP", Value=10005)]
    LOW_XP = 10005
      , 
    [ProtoEnum(Name=@"LOW_LEVEL", Value=10006)]
    LOW_LEVEL = 10006
      , 
    [ProtoEnum(Name=@"NOT_ENOUGH_VIP_LEVEL", Value=10007)]
    NOT_ENOUGH_VIP_LEVEL = 10007
      , 
    [ProtoEnum(Name=@"TOO_LONG_STRING", Value=10008)]
    TOO_LONG_STRING = 10008
      , 
    [ProtoEnum(Name=@"TOO_SHORT_STRING", Value=10009)]
    TOO_SHORT_STRING = 10009
      , 
    [ProtoEnum(Name=@"NOT_ENOUGH_BUILDING_LEVEL", Value=10010)]
    NOT_ENOUGH_BUILDING_LEVEL = 10010
  }

  /// <summary>
  /// The ten parts are numbered 1 to 10 in order, and no part has the value 0.
  /// </summary>
  [ProtoContract(Name=@"HeadPart")]
  public enum HeadPart
  {

    [ProtoEnum(Name=@"FACE_SHAPE", Value=1)]
    FACE_SHAPE = 1
      , 
    [ProtoEnum(Name=@"SKIN_COLOR", Value=2)]
    SKIN_COLOR = 2
      , 
    [ProtoEnum(Name=@"NOSE", Value=3)]
    NOSE = 3
      , 
    [ProtoEnum(Name=@"EYES", Value=4)]
    EYES = 4
      , 
    [ProtoEnum(Name=@"BROWS", Value=5)]
    BROWS = 5
      , 
    [ProtoEnum(Name=@"LIPS", Value=6)]
    LIPS = 6
      , 
    [ProtoEnum(Name=@"HAIR", Value=7)]
    HAIR = 7
      , 
    [ProtoEnum(Name=@"HAIR_COLOR", Value=8)]
    HAIR_COLOR = 8
      , 
    [ProtoEnum(Name=@"BEARD", Value=9)]
    BEARD = 9
      , 
    [ProtoEnum(Name=@"BEARD_COLOR", Value=10)]
    BEARD_COLOR = 10
  }

}
namespace common
{
  /// <summary>
  /// CURRENT is the only member, so any wire value other than 1 matches no named version.
  /// </summary>
  [ProtoContract(Name=@"Version")]
  public enum Version
  {

    [ProtoEnum(Name=@"CURRENT", Value=1)]
    CURRENT = 1
  }

  /// <summary>
  /// NONE is the zero member, so a new or unset AuthType field reads as NONE.
  /// </summary>
  [ProtoContract(Name=@"AuthType")]
  public enum AuthType
  {

    [ProtoEnum(Name=@"NONE", Value=0)]
    NONE = 0
      , 
    [ProtoEnum(Name=@"DEVICE", Value=1)]
    DEVICE = 1
      , 
    [ProtoEnum(Name=@"GAME_CENTER", Value=2)]
    GAME_CENTER = 2
      , 
    [ProtoEnum(Name=@"GOOGLE_PLAY", Value=3)]
    GOOGLE_PLAY = 3
      , 
    [ProtoEnum(Name=@"VK", Value=4)]
    VK = 4
  }

  [ProtoContract(Name=@"SortOrder")]
  public enum SortOrder
  {

    [ProtoEnum(Name=@"ASC", Value=1)]
    ASC = 1
      , 
    [ProtoEnum(Name=@"DESC", Value=2)]
    DESC = 2
  }

  /// <summary>
  /// ANOTHER_SESSION_LOGIN is 0 and is therefore the value an unset KickReason holds. BAN is the
  /// only other member.
  /// </summary>
  [ProtoContract(Name=@"KickReason")]
  public enum KickReason
  {

    [ProtoEnum(Name=@"ANOTHER_SESSION_LOGIN", Value=0)]
    ANOTHER_SESSION_LOGIN = 0
      , 
    [ProtoEnum(Name=@"BAN", Value=1)]
    BAN = 1
  }

}
