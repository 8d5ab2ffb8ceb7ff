/*
 * Defines the protobuf-net message classes for PvP: league standings and their members,
 * match-restore state, season dates and rewards, tournaments waiting to start, and a tournament
 * schedule whose playoff is a tree of matches. Every class follows one pattern: a private backing
 * field for each property, a ProtoMember attribute that fixes the field's wire tag and encoding,
 * and an IExtensible implementation that keeps unrecognised fields so they survive a read and
 * re-write. Repeated fields are read-only List properties that start empty and are filled in
 * place. The classes hold no logic of their own; callers build or read them and pass them to the
 * ProtoBuf serializer.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace selrizo.pvp
{
  /// <summary>
  /// This is one entry of PvPLeague.members. Fields 1 to 7 are marked IsRequired, so the serializer
  /// writes them even when they equal their type's default, such as a vip_level of 0. Only
  /// alliance_title may be left out.
  /// </summary>
  [Serializable, ProtoContract(Name=@"PvPLeagueMember")]
  public class PvPLeagueMember : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"manager_level", DataFormat = DataFormat.TwosComplement)]
    public int manager_level
    {
      get {return _manager_level;}
      set {_manager_level = value; }
    }
    private int _manager_level;
    [ProtoMember(2, IsRequired=true, Name=@"team_name", DataFormat = DataFormat.Default)]
    public string team_name
    {
      get {return _team_name;}
      set {_team_name = value; }
    }
    private string _team_name;
    [ProtoMember(3, IsRequired=true, Name=@"tshirt", DataFormat = DataFormat.Default)]
    public Tshirt tshirt
    {
      get {return _tshirt;}
      set {_tshirt = value; }
    }
    private Tshirt _tshirt;
    [ProtoMember(4, IsRequired=true, Name=@"top11", DataFormat = DataFormat.TwosComplement)]
    public int top11
    {
      get {return _top11;}
      set {_top11 = value; }
    }
    private int _top11;
    [ProtoMember(5, IsRequired=true, Name=@"league_points", DataFormat = DataFormat.TwosComplement)]
    public int league_points
    {
      get {return _league_points;}
      set {_league_points = value; }
    }
    private int _league_points;
    [ProtoMember(6, IsRequired=true, Name=@"profile_id", DataFormat = DataFormat.TwosComplement)]
    public long profile_id
    {
      get {return _profile_id;}
      set {_profile_id = value; }
    }
    private long _profile_id;
    [ProtoMember(7, IsRequired=true, Name=@"vip_level", DataFormat = DataFormat.TwosComplement)]
    public int vip_level
    {
      get {return _vip_level;}
      set {_vip_level = value; }
    }
    private int _vip_level;
    /// <summary>
    /// The field initializer matches DefaultValue, so the field is skipped on write when it equals
    /// that value, and a message without tag 8 leaves the property at that value rather than null.
    /// </summary>
    [ProtoMember(8, IsRequired = false, Name=@"alliance_title", DataFormat = DataFormat.Default), System.ComponentModel.DefaultValue("")]
    public string alliance_title
    {
      get {return _alliance_title;}
      set {_alliance_title = value; }
    }
    private string _alliance_title = "";
    /// <summary>
    /// Extensible.GetExtensionObject creates this holder only when createIfMissing is true. It
    /// keeps the fields whose tags this class does not declare, so they are written back out when
    /// the object is serialized again. Every class in this file has the same member.
    /// </summary>
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"PvPLeague")]
  public class PvPLeague : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"league_id", DataFormat = DataFormat.TwosComplement)]
    public long league_id
    {
      get {return _league_id;}
      set {_league_id = value; }
    }
    private long _league_id;
    /// <summary>
    /// This field is not required, so an empty list writes nothing for tag 2. On read, each
    /// received member is appended to this list in wire order. The field is readonly and the
    /// property has no setter, so the list is never null and is only changed in place.
    /// </summary>
    [ProtoMember(2, Name=@"members", DataFormat = DataFormat.Default)]
    public List<PvPLeagueMember> members
    {
      get {return _members;}
    }

    private readonly List<PvPLeagueMember> _members = new List<PvPLeagueMember>();
    [ProtoMember(3, IsRequired=true, Name=@"league_level", DataFormat = DataFormat.TwosComplement)]
    public int league_level
    {
      get {return _league_level;}
      set {_league_level = value; }
    }
    private int _league_level;
    [ProtoMember(4, IsRequired=true, Name=@"division_level", DataFormat = DataFormat.TwosComplement)]
    public int division_level
    {
      get {return _division_level;}
      set {_division_level = value; }
    }
    private int _division_level;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"MatchRestore")]
  public class MatchRestore : IExtensible
  {
    /// <summary>
    /// Entries are appended in the order they arrive, and each one pairs a PvPState with a
    /// PvPTimeOrder. An empty list adds nothing to the message.
    /// </summary>
    [ProtoMember(1, Name=@"time_orders", DataFormat = DataFormat.Default)]
    public List<StateTimeOrderPair> time_orders
    {
      get {return _time_orders;}
    }

    private readonly List<StateTimeOrderPair> _time_orders = new List<StateTimeOrderPair>();
    [ProtoMember(2, IsRequired=true, Name=@"type", DataFormat = DataFormat.TwosComplement)]
    public MatchType type
    {
      get {return _type;}
      set {_type = value; }
    }
    private MatchType _type;
    /// <summary>
    /// -1 is both the DefaultValue and the initializer, so a value of -1 is not written and a
    /// message without tag 3 reads back as -1. Any other negative value is sent as a TwosComplement
    /// varint, which takes ten bytes, while a small positive value takes one or two.
    /// </summary>
    [ProtoMember(3, IsRequired = false, Name=@"start_view_time", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValue(-1L)]
    public long start_view_time
    {
      get {return _start_view_time;}
      set {_start_view_time = value; }
    }
    private long _start_view_time = -1L;
    /// <summary>
    /// This field is written only when true. The attribute and the initializer both default to
    /// false, so a message without tag 4 reads back as false.
    /// </summary>
    [ProtoMember(4, IsRequired = false, Name=@"need_send_request", DataFormat = DataFormat.Default), System.ComponentModel.DefaultValue(default(bool))]
    public bool need_send_request
    {
      get {return _need_send_request;}
      set {_need_send_request = value; }
    }
    private bool _need_send_request = default(bool);
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both fields are required, so every pair on the wire carries a state and a time order.
  /// </summary>
  [Serializable, ProtoContract(Name=@"StateTimeOrderPair")]
  public class StateTimeOrderPair : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"state", DataFormat = DataFormat.TwosComplement)]
    public PvPState state
    {
      get {return _state;}
      set {_state = value; }
    }
    private PvPState _state;
    [ProtoMember(2, IsRequired=true, Name=@"time_order", DataFormat = DataFormat.Default)]
    public PvPTimeOrder time_order
    {
      get {return _time_order;}
      set {_time_order = value; }
    }
    private PvPTimeOrder _time_order;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Both dates are required longs, and nothing in this class checks that start_date comes before
  /// finish_date.
  /// </summary>
  [Serializable, ProtoContract(Name=@"PvpSeason")]
  public class PvpSeason : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"start_date", DataFormat = DataFormat.TwosComplement)]
    public long start_date
    {
      get {return _start_date;}
      set {_start_date = value; }
    }
    private long _start_date;
    [ProtoMember(2, IsRequired=true, Name=@"finish_date", DataFormat = DataFormat.TwosComplement)]
    public long finish_date
    {
      get {return _finish_date;}
      set {_finish_date = value; }
    }
    private long _finish_date;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This message uses tags 3 and 4 for league_level and division_level, the same tags as
  /// PvPLeague, but tags only need to be unique within one class, so the two do not clash.
  /// </summary>
  [Serializable, ProtoContract(Name=@"SeasonReward")]
  public class SeasonReward : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"reward", DataFormat = DataFormat.Default)]
    public Reward reward
    {
      get {return _reward;}
      set {_reward = value; }
    }
    private Reward _reward;
    [ProtoMember(2, IsRequired=true, Name=@"points", DataFormat = DataFormat.TwosComplement)]
    public int points
    {
      get {return _points;}
      set {_points = value; }
    }
    private int _points;
    [ProtoMember(3, IsRequired=true, Name=@"league_level", DataFormat = DataFormat.TwosComplement)]
    public int league_level
    {
      get {return _league_level;}
      set {_league_level = value; }
    }
    private int _league_level;
    [ProtoMember(4, IsRequired=true, Name=@"division_level", DataFormat = DataFormat.TwosComplement)]
    public int division_level
    {
      get {return _division_level;}
      set {_division_level = value; }
    }
    private int _division_level;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Wraps the tournament list in a single message so it can be sent as one top-level object. With
  /// an empty list and no extension data, it serializes to zero bytes.
  /// </summary>
  [Serializable, ProtoContract(Name=@"WaitingPvPTournaments")]
  public class WaitingPvPTournaments : IExtensible
  {
    [ProtoMember(1, Name=@"tournaments", DataFormat = DataFormat.Default)]
    public List<WaitingPvPTournament> tournaments
    {
      get {return _tournaments;}
    }

    private readonly List<WaitingPvPTournament> _tournaments = new List<WaitingPvPTournament>();
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  [Serializable, ProtoContract(Name=@"WaitingPvPTournament")]
  public class WaitingPvPTournament : IExtensible
  {
    /// <summary>
    /// Both fields of a waiting tournament are required, so an id of 0 or a participants_cnt of 0
    /// is still written.
    /// </summary>
    [ProtoMember(1, IsRequired=true, Name=@"id", DataFormat = DataFormat.TwosComplement)]
    public int id
    {
      get {return _id;}
      set {_id = value; }
    }
    private int _id;
    [ProtoMember(2, IsRequired=true, Name=@"participants_cnt", DataFormat = DataFormat.TwosComplement)]
    public int participants_cnt
    {
      get {return _participants_cnt;}
      set {_participants_cnt = value; }
    }
    private int _participants_cnt;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// The schedule pairs a flat list of participants with the single required playoff match.
  /// </summary>
  [Serializable, ProtoContract(Name=@"PvPTournamentSchedule")]
  public class PvPTournamentSchedule : IExtensible
  {
    [ProtoMember(1, Name=@"participants", DataFormat = DataFormat.Default)]
    public List<PvPTournamentParticipant> participants
    {
      get {return _participants;}
    }

    private readonly List<PvPTournamentParticipant> _participants = new List<PvPTournamentParticipant>();
    /// <summary>
    /// This is the root of the match tree. Each PvPTournamentMatch links back through first_prev
    /// and second_prev, and the whole tree is written as messages nested inside this one field.
    /// </summary>
    [ProtoMember(2, IsRequired=true, Name=@"playoff", DataFormat = DataFormat.Default)]
    public PvPTournamentMatch playoff
    {
      get {return _playoff;}
      set {_playoff = value; }
    }
    private PvPTournamentMatch _playoff;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// Identifies a participant by profile_id and carries a display_name and tshirt. All three fields
  /// are required.
  /// </summary>
  [Serializable, ProtoContract(Name=@"PvPTournamentParticipant")]
  public class PvPTournamentParticipant : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"profile_id", DataFormat = DataFormat.TwosComplement)]
    public long profile_id
    {
      get {return _profile_id;}
      set {_profile_id = value; }
    }
    private long _profile_id;
    [ProtoMember(2, IsRequired=true, Name=@"display_name", DataFormat = DataFormat.Default)]
    public string display_name
    {
      get {return _display_name;}
      set {_display_name = value; }
    }
    private string _display_name;
    [ProtoMember(3, IsRequired=true, Name=@"tshirt", DataFormat = DataFormat.Default)]
    public Tshirt tshirt
    {
      get {return _tshirt;}
      set {_tshirt = value; }
    }
    private Tshirt _tshirt;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

  /// <summary>
  /// This message refers to its own type. first_prev and second_prev are optional matches that
  /// default to null and are left out when null, so a match with neither link is a leaf of the
  /// tree. Each link is serialized as a nested message, so the nesting depth on the wire equals the
  /// depth of the tree.
  /// </summary>
  [Serializable, ProtoContract(Name=@"PvPTournamentMatch")]
  public class PvPTournamentMatch : IExtensible
  {
    [ProtoMember(1, IsRequired=true, Name=@"stage", DataFormat = DataFormat.TwosComplement)]
    public Stage stage
    {
      get {return _stage;}
      set {_stage = value; }
    }
    private Stage _stage;
    /// <summary>
    /// The serializer leaves tag 2 out whenever state equals NOT_STARTED.
    /// </summary>
    [ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = DataFormat.TwosComplement), System.ComponentModel.DefaultValue(MatchState.NOT_STARTED)]
    public MatchState state
    {
      get {return _state;}
      set {_state = value; }
    }
    private MatchState _state;
    [ProtoMember(3, IsRequired = false, Name=@"first_prev", DataFormat = DataFormat.Default)]
    [System.ComponentModel.DefaultValue(null)]
    public PvPTournamentMatch first_prev
    {
      get {return _first_prev;}
      set {_first_prev = value; }
    }
    private PvPTournamentMatch _first_prev;
    [ProtoMember(4, IsRequired = false, Name=@"second_prev", DataFormat = DataFormat.Default), System.ComponentModel.DefaultValue(null)]
    public PvPTournamentMatch second_prev
    {
      get {return _second_prev;}
      set {_second_prev = value; }
    }
    private PvPTournamentMatch _second_prev;
    /// <summary>
    /// team1 and team2 are both required, so every match in the tree, including the leaves, carries
    /// two TeamScore messages.
    /// </summary>
    [ProtoMember(5, IsRequired=true, Name=@"team1", DataFormat = DataFormat.Default)]
    public TeamScore team1
    {
      get {return _team1;}
      set {_team1 = value; }
    }
    private TeamScore _team1;
    [ProtoMember(6, IsRequired=true, Name=@"team2", DataFormat = DataFormat.Default)]
    public TeamScore team2
    {
      get {return _team2;}
      set {_team2 = value; }
    }
    private TeamScore _team2;
    private ProtoBuf.IExtension extensionObject;
    ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

}
