/*
 * Turns protocol messages and enums into protocol-buffer bytes and back through protobuf-net's
 * low-level reader and writer, with no reflection. The runtime model asks GetKeyImpl for a type's
 * integer key, then calls Serialize or Deserialize with that key. Each of those casts the boxed
 * value and passes it to the strongly typed Write or Read overload for that type. Message Write
 * methods emit fields in field-number order and wrap each nested message in a length-prefixed
 * sub-item. Read methods loop over field headers, create the instance only when needed, and fill
 * in an instance passed to them. Enum overloads carry one varint in a one-field message.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// The TypeModel surface of the precompiled serializer: the type-to-key table that the static
/// constructor in SFSSerializer.KnownTypes.cs fills, the key lookup, and the dispatch by key to the Read and
/// Write methods. The Read and Write methods below cover the types that the other pieces do not,
/// in the same form: enums are whitelisted by value, unknown fields are kept as extension data,
/// and fields marked ZigZag in the protocol classes travel as signed varints.
/// </summary>
public sealed partial class SFSSerializer
{
    /// <summary>
    /// GetKeyImpl's answer is the number that Serialize and Deserialize later switch on, so each
    /// type must sit under the same number in this table and in both switches. A mismatch sends the
    /// value to the wrong cast.
    /// </summary>
    private static readonly Dictionary<Type, int> knownTypes;

    /// <summary>
    /// Dictionary lookup matches the exact Type. A subclass of a registered class, like any type
    /// not in the table, gets -1 and is unknown to this model.
    /// </summary>
    protected override int GetKeyImpl(Type key)
    {
        int result;
        return knownTypes.TryGetValue(key, out result) ? result : -1;
    }

    /// <summary>
    /// One case per registered type casts the boxed value, and the cast picks the Write overload at
    /// compile time. A key outside 0 to 178 matches no case and writes nothing. A null value
    /// throws, either when it is unboxed for an enum key or at the GetType check in a message
    /// Write.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch (key)
        {
            case 0: Write((common.AuthToken)value, dest); return;
            // Enum keys write a whole one-field message, header 1 then the number, through the
            // enum overloads further down.
            case 1: Write((common.AuthType)value, dest); return;
            case 2: Write((common.Bool)value, dest); return;
            case 3: Write((common.Constants)value, dest); return;
            case 4: Write((common.Int32)value, dest); return;
            case 5: Write((common.Int64)value, dest); return;
            case 6: Write((common.JoinZoneEvent)value, dest); return;
            case 7: Write((common.KickEvent)value, dest); return;
            case 8: Write((common.KickReason)value, dest); return;
            case 9: Write((common.LoginRequest)value, dest); return;
            case 10: Write((common.NullDTO)value, dest); return;
            case 11: Write((common.PingResponse)value, dest); return;
            case 12: Write((common.RequestErrorCode)value, dest); return;
            case 13: Write((common.SortOrder)value, dest); return;
            case 14: Write((common.Str)value, dest); return;
            case 15: Write((common.Timestamp)value, dest); return;
            case 16: Write((common.UpdateConfigEvent)value, dest); return;
            case 17: Write((common.Version)value, dest); return;
            case 18: Write((selrizo.Account)value, dest); return;
            case 19: Write((selrizo.ActivityInfo)value, dest); return;
            case 20: Write((selrizo.AdsChatMessage)value, dest); return;
            case 21: Write((selrizo.Alliance)value, dest); return;
            case 22: Write((selrizo.AllianceAds)value, dest); return;
            case 23: Write((selrizo.AllianceAnticipantInfo)value, dest); return;
            case 24: Write((selrizo.AllianceChatMessage)value, dest); return;
            case 25: Write((selrizo.AllianceEmblem)value, dest); return;
            case 26: Write((selrizo.AllianceError)value, dest); return;
            case 27: Write((selrizo.AllianceEventMessage)value, dest); return;
            case 28: Write((selrizo.AllianceEventType)value, dest); return;
            case 29: Write((selrizo.AllianceList)value, dest); return;
            case 30: Write((selrizo.AllianceMemberInfo)value, dest); return;
            case 31: Write((selrizo.AlliancePermissions)value, dest); return;
            case 32: Write((selrizo.AllianceRole)value, dest); return;
            case 33: Write((selrizo.AllianceShort)value, dest); return;
            case 34: Write((selrizo.AllianceSortProperty)value, dest); return;
            case 35: Write((selrizo.ApproveJoiningToAlliance)value, dest); return;
            case 36: Write((selrizo.Arrangement)value, dest); return;
            case 37: Write((selrizo.AssignRoleRequest)value, dest); return;
            case 38: Write((selrizo.BoostersChange)value, dest); return;
            case 39: Write((selrizo.BuildErrorCode)value, dest); return;
            case 40: Write((selrizo.Building)value, dest); return;
            case 41: Write((selrizo.BuildRequest)value, dest); return;
            case 42: Write((selrizo.BuildType)value, dest); return;
            case 43: Write((selrizo.CardType)value, dest); return;
            case 44: Write((selrizo.Championship)value, dest); return;
            case 45: Write((selrizo.ChampionshipMatchResult)value, dest); return;
            case 46: Write((selrizo.ChangeKickerNumber)value, dest); return;
            case 47: Write((selrizo.ChatMessage)value, dest); return;
            case 48: Write((selrizo.ChatMessageType)value, dest); return;
            case 49: Write((selrizo.ChatRequest)value, dest); return;
            case 50: Write((selrizo.ClubInfo)value, dest); return;
            case 51: Write((selrizo.CommonChatMessage)value, dest); return;
            case 52: Write((selrizo.CommonError)value, dest); return;
            case 53: Write((selrizo.CompleteChampionshipTourResponse)value, dest); return;
            case 54: Write((selrizo.CompleteStageRequest)value, dest); return;
            case 55: Write((selrizo.Constants)value, dest); return;
            case 56: Write((selrizo.Cooldown)value, dest); return;
            case 57: Write((selrizo.CountryProgress)value, dest); return;
            case 58: Write((selrizo.CreateProfileRequest)value, dest); return;
            case 59: Write((selrizo.DebugResources)value, dest); return;
            case 60: Write((selrizo.DetailedProfile)value, dest); return;
            case 61: Write((selrizo.DoubleBoosters)value, dest); return;
            case 62: Write((selrizo.Euro)value, dest); return;
            case 63: Write((selrizo.ExchangeBoosters)value, dest); return;
            case 64: Write((selrizo.FullAllianceInfo)value, dest); return;
            case 65: Write((selrizo.GenerateTeamRequest)value, dest); return;
            case 66: Write((selrizo.GenerateTransfer)value, dest); return;
            case 67: Write((selrizo.GetAlliancesRequest)value, dest); return;
            case 68: Write((selrizo.HeadPart)value, dest); return;
            case 69: Write((selrizo.HealInjuryRequest)value, dest); return;
            case 70: Write((selrizo.HealInjuryResponse)value, dest); return;
            case 71: Write((selrizo.Income)value, dest); return;
            case 72: Write((selrizo.InitialTeam)value, dest); return;
            case 73: Write((selrizo.InjuryHeal)value, dest); return;
            case 74: Write((selrizo.InjuryKickersResponse)value, dest); return;
            case 75: Write((selrizo.InjuryKickersResponse.InjuryKicker)value, dest); return;
            case 76: Write((selrizo.InjuryType)value, dest); return;
            case 77: Write((selrizo.Int32ValueAndDelta)value, dest); return;
            case 78: Write((selrizo.Int64ValueAndDelta)value, dest); return;
            case 79: Write((selrizo.JoiningToAlliance)value, dest); return;
            case 80: Write((selrizo.JoinToAllianceResponse)value, dest); return;
            case 81: Write((selrizo.Kicker)value, dest); return;
            case 82: Write((selrizo.KickerArrangement)value, dest); return;
            case 83: Write((selrizo.KickerPosition)value, dest); return;
            case 84: Write((selrizo.KickersPromo)value, dest); return;
            case 85: Write((selrizo.KickersPromoDetails)value, dest); return;
            case 86: Write((selrizo.LevelUpResponse)value, dest); return;
            case 87: Write((selrizo.LoginNotifications)value, dest); return;
            case 88: Write((selrizo.MasterClass)value, dest); return;
            case 89: Write((selrizo.MasterClassComplete)value, dest); return;
            case 90: Write((selrizo.MasterClassResult)value, dest); return;
            case 91: Write((selrizo.MasterClassStartRequest)value, dest); return;
            case 92: Write((selrizo.MasterClassStartResponse)value, dest); return;
            case 93: Write((selrizo.MasterClassType)value, dest); return;
            case 94: Write((selrizo.Match)value, dest); return;
            case 95: Write((selrizo.MatchType)value, dest); return;
            case 96: Write((selrizo.PackType)value, dest); return;
            case 97: Write((selrizo.Participant)value, dest); return;
            case 98: Write((selrizo.PaymentBoostersChange)value, dest); return;
            case 99: Write((selrizo.Perk)value, dest); return;
            case 100: Write((selrizo.PerkType)value, dest); return;
            case 101: Write((selrizo.Permissions)value, dest); return;
            case 102: Write((selrizo.Platform)value, dest); return;
            case 103: Write((selrizo.Position)value, dest); return;
            case 104: Write((selrizo.Profile)value, dest); return;
            case 105: Write((selrizo.ProfileAlliance)value, dest); return;
            case 106: Write((selrizo.ProfileAllianceRole)value, dest); return;
            case 107: Write((selrizo.ProfilePvPLeague)value, dest); return;
            case 108: Write((selrizo.ProfileStatus)value, dest); return;
            case 109: Write((selrizo.PromoNotification)value, dest); return;
            case 110: Write((selrizo.ProtocolVersion)value, dest); return;
            case 111: Write((selrizo.PublicProfile)value, dest); return;
            case 112: Write((selrizo.PurchaseKicker)value, dest); return;
            case 113: Write((selrizo.PurchaseKickersPromoPack)value, dest); return;
            case 114: Write((selrizo.PurchaseQuest)value, dest); return;
            case 115: Write((selrizo.PurchaseSpecialist)value, dest); return;
            case 116: Write((selrizo.pvp.Cards)value, dest); return;
            case 117: Write((selrizo.pvp.Injuries)value, dest); return;
            case 118: Write((selrizo.pvp.MatchRestore)value, dest); return;
            case 119: Write((selrizo.pvp.MatchState)value, dest); return;
            case 120: Write((selrizo.pvp.PvPLeague)value, dest); return;
            case 121: Write((selrizo.pvp.PvPLeagueMember)value, dest); return;
            case 122: Write((selrizo.pvp.PvpSeason)value, dest); return;
            case 123: Write((selrizo.pvp.PvPState)value, dest); return;
            case 124: Write((selrizo.pvp.PvPTimeInfo)value, dest); return;
            case 125: Write((selrizo.pvp.PvPTimeOrder)value, dest); return;
            case 126: Write((selrizo.pvp.PvPTimeResult)value, dest); return;
            case 127: Write((selrizo.pvp.PvPTimeView)value, dest); return;
            case 128: Write((selrizo.pvp.PvPTournamentMatch)value, dest); return;
            case 129: Write((selrizo.pvp.PvPTournamentParticipant)value, dest); return;
            case 130: Write((selrizo.pvp.PvPTournamentSchedule)value, dest); return;
            case 131: Write((selrizo.pvp.SeasonReward)value, dest); return;
            case 132: Write((selrizo.pvp.StateTimeOrderPair)value, dest); return;
            case 133: Write((selrizo.pvp.Substitution)value, dest); return;
            case 134: Write((selrizo.pvp.Team)value, dest); return;
            case 135: Write((selrizo.pvp.TeamScore)value, dest); return;
            case 136: Write((selrizo.pvp.WaitingPvPTournament)value, dest); return;
            case 137: Write((selrizo.pvp.WaitingPvPTournaments)value, dest); return;
            case 138: Write((selrizo.PvPTournamentNotification)value, dest); return;
            case 139: Write((selrizo.PvPTournaments)value, dest); return;
            case 140: Write((selrizo.PvPTournaments.PvPTournamentState)value, dest); return;
            case 141: Write((selrizo.Quest)value, dest); return;
            case 142: Write((selrizo.Quests)value, dest); return;
            case 143: Write((selrizo.QuestType)value, dest); return;
            case 144: Write((selrizo.RejectedReason)value, dest); return;
            case 145: Write((selrizo.ReplyToJoin)value, dest); return;
            case 146: Write((selrizo.RequestErrorCode)value, dest); return;
            case 147: Write((selrizo.ResourceType)value, dest); return;
            case 148: Write((selrizo.RestorePayment)value, dest); return;
            case 149: Write((selrizo.Reward)value, dest); return;
            case 150: Write((selrizo.Role)value, dest); return;
            case 151: Write((selrizo.SaveArrangementRequest)value, dest); return;
            case 152: Write((selrizo.SellKickerResponse)value, dest); return;
            case 153: Write((selrizo.ShortProfile)value, dest); return;
            case 154: Write((selrizo.Skill)value, dest); return;
            case 155: Write((selrizo.Specialist)value, dest); return;
            case 156: Write((selrizo.SpecialistType)value, dest); return;
            case 157: Write((selrizo.Stage)value, dest); return;
            case 158: Write((selrizo.Strategy)value, dest); return;
            case 159: Write((selrizo.Subscription)value, dest); return;
            case 160: Write((selrizo.TeamRoles)value, dest); return;
            case 161: Write((selrizo.Tour)value, dest); return;
            case 162: Write((selrizo.Tournament)value, dest); return;
            case 163: Write((selrizo.TournamentHistory)value, dest); return;
            case 164: Write((selrizo.TrainingError)value, dest); return;
            case 165: Write((selrizo.Transfer)value, dest); return;
            case 166: Write((selrizo.TransferKicker)value, dest); return;
            case 167: Write((selrizo.TransferMeta)value, dest); return;
            case 168: Write((selrizo.Tshirt)value, dest); return;
            case 169: Write((selrizo.UpdateCommonInfo)value, dest); return;
            case 170: Write((selrizo.UpdateKicker)value, dest); return;
            case 171: Write((selrizo.UpdateKickers)value, dest); return;
            case 172: Write((selrizo.UpdateKickers.UpdatedKicker)value, dest); return;
            case 173: Write((selrizo.UpdateRating)value, dest); return;
            case 174: Write((selrizo.WithdrawBuildingResource)value, dest); return;
            case 175: Write((selrizo.WonTournament)value, dest); return;
            case 176: Write((selrizo.WorldTour)value, dest); return;
            case 177: Write((selrizo.WTMatch)value, dest); return;
            case 178: Write((selrizo.Zone)value, dest); return;
        }
    }

    /// <summary>
    /// Reads the type registered under key and returns it boxed. value is the instance to fill, or
    /// null to start a new one. Keys outside 0 to 178 return null without reading anything.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch (key)
        {
            // For message types the cast lets null through and Read then creates the instance. A
            // non-null value is filled in place, so fields missing from the stream keep their old
            // values.
            case 0: return Read((common.AuthToken)value, source);
            // A null object cannot be unboxed to an enum, so default(AuthType) is passed instead.
            // The enum Read overwrites it with the value it reads, so the default never reaches
            // the caller.
            case 1: return Read(value == null ? default(common.AuthType) : (common.AuthType)value, source);
            case 2: return Read((common.Bool)value, source);
            case 3: return Read((common.Constants)value, source);
            case 4: return Read((common.Int32)value, source);
            case 5: return Read((common.Int64)value, source);
            case 6: return Read((common.JoinZoneEvent)value, source);
            case 7: return Read((common.KickEvent)value, source);
            case 8: return Read(value == null ? default(common.KickReason) : (common.KickReason)value, source);
            case 9: return Read((common.LoginRequest)value, source);
            case 10: return Read((common.NullDTO)value, source);
            case 11: return Read((common.PingResponse)value, source);
            case 12: return Read(value == null ? default(common.RequestErrorCode) : (common.RequestErrorCode)value, source);
            case 13: return Read(value == null ? default(common.SortOrder) : (common.SortOrder)value, source);
            case 14: return Read((common.Str)value, source);
            case 15: return Read((common.Timestamp)value, source);
            case 16: return Read((common.UpdateConfigEvent)value, source);
            case 17: return Read(value == null ? default(common.Version) : (common.Version)value, source);
            case 18: return Read((selrizo.Account)value, source);
            case 19: return Read((selrizo.ActivityInfo)value, source);
            case 20: return Read((selrizo.AdsChatMessage)value, source);
            case 21: return Read((selrizo.Alliance)value, source);
            case 22: return Read((selrizo.AllianceAds)value, source);
            case 23: return Read((selrizo.AllianceAnticipantInfo)value, source);
            case 24: return Read((selrizo.AllianceChatMessage)value, source);
            case 25: return Read((selrizo.AllianceEmblem)value, source);
            case 26: return Read(value == null ? default(selrizo.AllianceError) : (selrizo.AllianceError)value, source);
            case 27: return Read((selrizo.AllianceEventMessage)value, source);
            case 28: return Read(value == null ? default(selrizo.AllianceEventType) : (selrizo.AllianceEventType)value, source);
            case 29: return Read((selrizo.AllianceList)value, source);
            case 30: return Read((selrizo.AllianceMemberInfo)value, source);
            case 31: return Read(value == null ? default(selrizo.AlliancePermissions) : (selrizo.AlliancePermissions)value, source);
            case 32: return Read(value == null ? default(selrizo.AllianceRole) : (selrizo.AllianceRole)value, source);
            case 33: return Read((selrizo.AllianceShort)value, source);
            case 34: return Read(value == null ? default(selrizo.AllianceSortProperty) : (selrizo.AllianceSortProperty)value, source);
            case 35: return Read((selrizo.ApproveJoiningToAlliance)value, source);
            case 36: return Read((selrizo.Arrangement)value, source);
            case 37: return Read((selrizo.AssignRoleRequest)value, source);
            case 38: return Read((selrizo.BoostersChange)value, source);
            case 39: return Read(value == null ? default(selrizo.BuildErrorCode) : (selrizo.BuildErrorCode)value, source);
            case 40: return Read((selrizo.Building)value, source);
            case 41: return Read((selrizo.BuildRequest)value, source);
            case 42: return Read(value == null ? default(selrizo.BuildType) : (selrizo.BuildType)value, source);
            case 43: return Read(value == null ? default(selrizo.CardType) : (selrizo.CardType)value, source);
            case 44: return Read((selrizo.Championship)value, source);
            case 45: return Read((selrizo.ChampionshipMatchResult)value, source);
            case 46: return Read((selrizo.ChangeKickerNumber)value, source);
            case 47: return Read((selrizo.ChatMessage)value, source);
            case 48: return Read(value == null ? default(selrizo.ChatMessageType) : (selrizo.ChatMessageType)value, source);
            case 49: return Read((selrizo.ChatRequest)value, source);
            case 50: return Read((selrizo.ClubInfo)value, source);
            case 51: return Read((selrizo.CommonChatMessage)value, source);
            case 52: return Read(value == null ? default(selrizo.CommonError) : (selrizo.CommonError)value, source);
            case 53: return Read((selrizo.CompleteChampionshipTourResponse)value, source);
            case 54: return Read((selrizo.CompleteStageRequest)value, source);
            case 55: return Read((selrizo.Constants)value, source);
            case 56: return Read((selrizo.Cooldown)value, source);
            case 57: return Read((selrizo.CountryProgress)value, source);
            case 58: return Read((selrizo.CreateProfileRequest)value, source);
            case 59: return Read((selrizo.DebugResources)value, source);
            case 60: return Read((selrizo.DetailedProfile)value, source);
            case 61: return Read((selrizo.DoubleBoosters)value, source);
            case 62: return Read((selrizo.Euro)value, source);
            case 63: return Read((selrizo.ExchangeBoosters)value, source);
            case 64: return Read((selrizo.FullAllianceInfo)value, source);
            case 65: return Read((selrizo.GenerateTeamRequest)value, source);
            case 66: return Read((selrizo.GenerateTransfer)value, source);
            case 67: return Read((selrizo.GetAlliancesRequest)value, source);
            case 68: return Read(value == null ? default(selrizo.HeadPart) : (selrizo.HeadPart)value, source);
            case 69: return Read((selrizo.HealInjuryRequest)value, source);
            case 70: return Read((selrizo.HealInjuryResponse)value, source);
            case 71: return Read((selrizo.Income)value, source);
            case 72: return Read((selrizo.InitialTeam)value, source);
            case 73: return Read((selrizo.InjuryHeal)value, source);
            case 74: return Read((selrizo.InjuryKickersResponse)value, source);
            case 75: return Read((selrizo.InjuryKickersResponse.InjuryKicker)value, source);
            case 76: return Read(value == null ? default(selrizo.InjuryType) : (selrizo.InjuryType)value, source);
            case 77: return Read((selrizo.Int32ValueAndDelta)value, source);
            case 78: return Read((selrizo.Int64ValueAndDelta)value, source);
            case 79: return Read((selrizo.JoiningToAlliance)value, source);
            case 80: return Read((selrizo.JoinToAllianceResponse)value, source);
            case 81: return Read((selrizo.Kicker)value, source);
            case 82: return Read((selrizo.KickerArrangement)value, source);
            case 83: return Read(value == null ? default(selrizo.KickerPosition) : (selrizo.KickerPosition)value, source);
            case 84: return Read((selrizo.KickersPromo)value, source);
            case 85: return Read((selrizo.KickersPromoDetails)value, source);
            case 86: return Read((selrizo.LevelUpResponse)value, source);
            case 87: return Read((selrizo.LoginNotifications)value, source);
            case 88: return Read((selrizo.MasterClass)value, source);
            case 89: return Read((selrizo.MasterClassComplete)value, source);
            case 90: return Read((selrizo.MasterClassResult)value, source);
            case 91: return Read((selrizo.MasterClassStartRequest)value, source);
            case 92: return Read((selrizo.MasterClassStartResponse)value, source);
            case 93: return Read(value == null ? default(selrizo.MasterClassType) : (selrizo.MasterClassType)value, source);
            case 94: return Read((selrizo.Match)value, source);
            case 95: return Read(value == null ? default(selrizo.MatchType) : (selrizo.MatchType)value, source);
            case 96: return Read(value == null ? default(selrizo.PackType) : (selrizo.PackType)value, source);
            case 97: return Read((selrizo.Participant)value, source);
            case 98: return Read((selrizo.PaymentBoostersChange)value, source);
            case 99: return Read((selrizo.Perk)value, source);
            case 100: return Read(value == null ? default(selrizo.PerkType) : (selrizo.PerkType)value, source);
            case 101: return Read(value == null ? default(selrizo.Permissions) : (selrizo.Permissions)value, source);
            case 102: return Read(value == null ? default(selrizo.Platform) : (selrizo.Platform)value, source);
            case 103: return Read(value == null ? default(selrizo.Position) : (selrizo.Position)value, source);
            case 104: return Read((selrizo.Profile)value, source);
            case 105: return Read((selrizo.ProfileAlliance)value, source);
            case 106: return Read((selrizo.ProfileAllianceRole)value, source);
            case 107: return Read((selrizo.ProfilePvPLeague)value, source);
            case 108: return Read(value == null ? default(selrizo.ProfileStatus) : (selrizo.ProfileStatus)value, source);
            case 109: return Read((selrizo.PromoNotification)value, source);
            case 110: return Read(value == null ? default(selrizo.ProtocolVersion) : (selrizo.ProtocolVersion)value, source);
            case 111: return Read((selrizo.PublicProfile)value, source);
            case 112: return Read((selrizo.PurchaseKicker)value, source);
            case 113: return Read((selrizo.PurchaseKickersPromoPack)value, source);
            case 114: return Read((selrizo.PurchaseQuest)value, source);
            case 115: return Read((selrizo.PurchaseSpecialist)value, source);
            case 116: return Read((selrizo.pvp.Cards)value, source);
            case 117: return Read((selrizo.pvp.Injuries)value, source);
            case 118: return Read((selrizo.pvp.MatchRestore)value, source);
            case 119: return Read(value == null ? default(selrizo.pvp.MatchState) : (selrizo.pvp.MatchState)value, source);
            case 120: return Read((selrizo.pvp.PvPLeague)value, source);
            case 121: return Read((selrizo.pvp.PvPLeagueMember)value, source);
            case 122: return Read((selrizo.pvp.PvpSeason)value, source);
            case 123: return Read(value == null ? default(selrizo.pvp.PvPState) : (selrizo.pvp.PvPState)value, source);
            case 124: return Read((selrizo.pvp.PvPTimeInfo)value, source);
            case 125: return Read((selrizo.pvp.PvPTimeOrder)value, source);
            case 126: return Read((selrizo.pvp.PvPTimeResult)value, source);
            case 127: return Read((selrizo.pvp.PvPTimeView)value, source);
            case 128: return Read((selrizo.pvp.PvPTournamentMatch)value, source);
            case 129: return Read((selrizo.pvp.PvPTournamentParticipant)value, source);
            case 130: return Read((selrizo.pvp.PvPTournamentSchedule)value, source);
            case 131: return Read((selrizo.pvp.SeasonReward)value, source);
            case 132: return Read((selrizo.pvp.StateTimeOrderPair)value, source);
            case 133: return Read((selrizo.pvp.Substitution)value, source);
            case 134: return Read((selrizo.pvp.Team)value, source);
            case 135: return Read((selrizo.pvp.TeamScore)value, source);
            case 136: return Read((selrizo.pvp.WaitingPvPTournament)value, source);
            case 137: return Read((selrizo.pvp.WaitingPvPTournaments)value, source);
            case 138: return Read((selrizo.PvPTournamentNotification)value, source);
            case 139: return Read((selrizo.PvPTournaments)value, source);
            case 140: return Read(value == null ? default(selrizo.PvPTournaments.PvPTournamentState) : (selrizo.PvPTournaments.PvPTournamentState)value, source);
            case 141: return Read((selrizo.Quest)value, source);
            case 142: return Read((selrizo.Quests)value, source);
            case 143: return Read(value == null ? default(selrizo.QuestType) : (selrizo.QuestType)value, source);
            case 144: return Read(value == null ? default(selrizo.RejectedReason) : (selrizo.RejectedReason)value, source);
            case 145: return Read(value == null ? default(selrizo.ReplyToJoin) : (selrizo.ReplyToJoin)value, source);
            case 146: return Read(value == null ? default(selrizo.RequestErrorCode) : (selrizo.RequestErrorCode)value, source);
            case 147: return Read(value == null ? default(selrizo.ResourceType) : (selrizo.ResourceType)value, source);
            case 148: return Read((selrizo.RestorePayment)value, source);
            case 149: return Read((selrizo.Reward)value, source);
            case 150: return Read(value == null ? default(selrizo.Role) : (selrizo.Role)value, source);
            case 151: return Read((selrizo.SaveArrangementRequest)value, source);
            case 152: return Read((selrizo.SellKickerResponse)value, source);
            case 153: return Read((selrizo.ShortProfile)value, source);
            case 154: return Read((selrizo.Skill)value, source);
            case 155: return Read((selrizo.Specialist)value, source);
            case 156: return Read(value == null ? default(selrizo.SpecialistType) : (selrizo.SpecialistType)value, source);
            case 157: return Read(value == null ? default(selrizo.Stage) : (selrizo.Stage)value, source);
            case 158: return Read((selrizo.Strategy)value, source);
            case 159: return Read((selrizo.Subscription)value, source);
            case 160: return Read((selrizo.TeamRoles)value, source);
            case 161: return Read((selrizo.Tour)value, source);
            case 162: return Read((selrizo.Tournament)value, source);
            case 163: return Read((selrizo.TournamentHistory)value, source);
            case 164: return Read(value == null ? default(selrizo.TrainingError) : (selrizo.TrainingError)value, source);
            case 165: return Read((selrizo.Transfer)value, source);
            case 166: return Read((selrizo.TransferKicker)value, source);
            case 167: return Read((selrizo.TransferMeta)value, source);
            case 168: return Read((selrizo.Tshirt)value, source);
            case 169: return Read((selrizo.UpdateCommonInfo)value, source);
            case 170: return Read((selrizo.UpdateKicker)value, source);
            case 171: return Read((selrizo.UpdateKickers)value, source);
            case 172: return Read((selrizo.UpdateKickers.UpdatedKicker)value, source);
            case 173: return Read((selrizo.UpdateRating)value, source);
            case 174: return Read((selrizo.WithdrawBuildingResource)value, source);
            case 175: return Read((selrizo.WonTournament)value, source);
            case 176: return Read((selrizo.WorldTour)value, source);
            case 177: return Read((selrizo.WTMatch)value, source);
            case 178: return Read((selrizo.Zone)value, source);
        }
        // Only a key with no case above gets here.
        return null;
    }

    /// <summary>
    /// Field 1 is always written, so even a default type costs a header byte and a value byte.
    /// Field 2 is left out when token is null, which a reader cannot tell apart from a token that
    /// was never set.
    /// </summary>
    private static void Write(common.AuthToken obj, ProtoWriter writer)
    {
        // The exact-type test turns a subclass away through ThrowUnexpectedSubtype, since this
        // method writes only the declared fields and any extra members would be lost.
        if (obj.GetType() != typeof(common.AuthToken)) ThrowUnexpectedSubtype(typeof(common.AuthToken), obj.GetType());
        // The header for field 1 goes to the writer before the enum check, so a rejected type
        // throws with that header already emitted.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(common.AuthType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        if (obj.token != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.token, writer); }
        // Writes back any unknown fields the matching Read stored, so fields this client does not
        // know survive a read, change and write.
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Fills obj from the current message, or creates one when obj is null. ReadFieldHeader returns
    /// 0 at the end of the message or sub-item, which ends the loop.
    /// </summary>
    private static common.AuthToken Read(common.AuthToken obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            // NoteObject registers the new instance with the reader as soon as it exists, before
            // any of its fields are set.
            if (obj == null) { obj = new common.AuthToken(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                // An unlisted number throws before the assignment, so type keeps its old value
                // when the read fails.
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.AuthType), v)) reader.ThrowEnumException(typeof(common.AuthType), v); obj.type = (common.AuthType)v; } break;
                case 2: obj.token = reader.ReadString(); break;
                // Any field other than 1 or 2 is kept as extension data, not skipped, and
                // AppendExtensionData writes it out again later.
                default: reader.AppendExtensionData(obj); break;
            }
        }
        // For an empty message the loop never ran, so a new AuthToken is returned instead of null.
        if (obj == null) { obj = new common.AuthToken(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// A bare AuthType travels as a one-field message, header 1 with wire type Variant and then the
    /// number. An undefined value throws after the header is written.
    /// </summary>
    private static void Write(common.AuthType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(common.AuthType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one varint for the current field and replaces obj with it, so the incoming value is
    /// never used. It reads no field header of its own, unlike the message Reads.
    /// </summary>
    private static common.AuthType Read(common.AuthType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.AuthType), v)) reader.ThrowEnumException(typeof(common.AuthType), v); obj = (common.AuthType)v; }
        return obj;
    }

    /// <summary>
    /// Wraps a single boolean. Field 1 is written even when false, as one header byte and one value
    /// byte.
    /// </summary>
    private static void Write(common.Bool obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.Bool)) ThrowUnexpectedSubtype(typeof(common.Bool), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.value, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A repeated field 1 just assigns again, so the last occurrence wins. Unknown fields go to
    /// extension data as usual.
    /// </summary>
    private static common.Bool Read(common.Bool obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.Bool(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadBoolean(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.Bool(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// No fields are declared, so the only bytes written are the extension data kept from an
    /// earlier read, or nothing.
    /// </summary>
    private static void Write(common.Constants obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.Constants)) ThrowUnexpectedSubtype(typeof(common.Constants), obj.GetType());
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The switch has no numbered cases, so every field that arrives lands in extension data and
    /// can be written back unchanged.
    /// </summary>
    private static common.Constants Read(common.Constants obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.Constants(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.Constants(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Field 1 is a plain varint, so a negative value is sign-extended and takes ten bytes, while
    /// 300 takes two.
    /// </summary>
    private static void Write(common.Int32 obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.Int32)) ThrowUnexpectedSubtype(typeof(common.Int32), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.value, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// With no field 1 on the wire, value stays at whatever the instance held: the fresh value for
    /// a new object, or the old one when filling obj.
    /// </summary>
    private static common.Int32 Read(common.Int32 obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.Int32(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.Int32(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Same layout as common.Int32, but the varint carries the full 64-bit value.
    /// </summary>
    private static void Write(common.Int64 obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.Int64)) ThrowUnexpectedSubtype(typeof(common.Int64), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.value, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Field 1 is read as a 64-bit varint. Every other field goes to extension data and is written
    /// out again by Write.
    /// </summary>
    private static common.Int64 Read(common.Int64 obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.Int64(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.Int64(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// An event with no declared fields. Its encoding is empty apart from any extension data kept
    /// from a read.
    /// </summary>
    private static void Write(common.JoinZoneEvent obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.JoinZoneEvent)) ThrowUnexpectedSubtype(typeof(common.JoinZoneEvent), obj.GetType());
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Always returns an instance, even for zero bytes of input, so the result is never null.
    /// </summary>
    private static common.JoinZoneEvent Read(common.JoinZoneEvent obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.JoinZoneEvent(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.JoinZoneEvent(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// reason is checked against common.KickReason before it is written, so a value outside the
    /// enum throws instead of sending an unmapped number.
    /// </summary>
    private static void Write(common.KickEvent obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.KickEvent)) ThrowUnexpectedSubtype(typeof(common.KickEvent), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(common.KickReason), obj.reason)) ProtoWriter.ThrowEnumException(writer, obj.reason); ProtoWriter.WriteInt32((int)obj.reason, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Only field 1 is known, and it goes through the same enum check as on write.
    /// </summary>
    private static common.KickEvent Read(common.KickEvent obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.KickEvent(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.KickReason), v)) reader.ThrowEnumException(typeof(common.KickReason), v); obj.reason = (common.KickReason)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.KickEvent(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Header 1 then the reason number. The check runs after the header, so an invalid value leaves
    /// a header in the writer when it throws.
    /// </summary>
    private static void Write(common.KickReason obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(common.KickReason), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// The value read replaces obj. A number outside KickReason throws through ThrowEnumException.
    /// </summary>
    private static common.KickReason Read(common.KickReason obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.KickReason), v)) reader.ThrowEnumException(typeof(common.KickReason), v); obj = (common.KickReason)v; }
        return obj;
    }

    /// <summary>
    /// version is always written as field 1. When token is present it is nested under field 2 as a
    /// length-prefixed AuthToken. StartSubItem and EndSubItem bracket the nested Write so its
    /// length can be filled in after the body is known.
    /// </summary>
    private static void Write(common.LoginRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.LoginRequest)) ThrowUnexpectedSubtype(typeof(common.LoginRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.version, writer);
        if (obj.token != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.token, writer); Write(obj.token, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static common.LoginRequest Read(common.LoginRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.LoginRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.version = reader.ReadInt32(); break;
                // StartSubItem limits the reader to the token's length, so the inner loop stops at
                // its end. Passing obj.token lets a second field 2 fill in the token already read.
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); common.AuthToken val = Read(obj.token, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.token = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.LoginRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// No fields are declared. Only the extension data kept from an earlier read is written.
    /// </summary>
    private static void Write(common.NullDTO obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.NullDTO)) ThrowUnexpectedSubtype(typeof(common.NullDTO), obj.GetType());
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Like the other empty messages, it returns a new instance for empty input and keeps any field
    /// it meets in extension data.
    /// </summary>
    private static common.NullDTO Read(common.NullDTO obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.NullDTO(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.NullDTO(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both timestamps are optional nested messages: a null one writes nothing, and the reader then
    /// leaves that member unchanged.
    /// </summary>
    private static void Write(common.PingResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.PingResponse)) ThrowUnexpectedSubtype(typeof(common.PingResponse), obj.GetType());
        if (obj.clientTimestamp != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.clientTimestamp, writer); Write(obj.clientTimestamp, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.serverTimestamp != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.serverTimestamp, writer); Write(obj.serverTimestamp, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static common.PingResponse Read(common.PingResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.PingResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                // Each timestamp is read inside its own sub-item, and EndSubItem restores the
                // outer message's limits before the next header is read.
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); common.Timestamp val = Read(obj.clientTimestamp, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.clientTimestamp = val; } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); common.Timestamp val = Read(obj.serverTimestamp, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.serverTimestamp = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.PingResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Header 1 then the error number, checked against common.RequestErrorCode after the header is
    /// written.
    /// </summary>
    private static void Write(common.RequestErrorCode obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(common.RequestErrorCode), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Replaces obj with the number read. A value the enum does not list throws instead of being
    /// stored.
    /// </summary>
    private static common.RequestErrorCode Read(common.RequestErrorCode obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.RequestErrorCode), v)) reader.ThrowEnumException(typeof(common.RequestErrorCode), v); obj = (common.RequestErrorCode)v; }
        return obj;
    }

    /// <summary>
    /// SortOrder is written as a one-field message. GetAlliancesRequest sends its sort_order inline
    /// instead, through its own field 3.
    /// </summary>
    private static void Write(common.SortOrder obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(common.SortOrder), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one varint into a SortOrder. The number must be a member of the enum, or
    /// ThrowEnumException fires.
    /// </summary>
    private static common.SortOrder Read(common.SortOrder obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.SortOrder), v)) reader.ThrowEnumException(typeof(common.SortOrder), v); obj = (common.SortOrder)v; }
        return obj;
    }

    /// <summary>
    /// A null value writes nothing, so null and "never set" look the same on the wire and both read
    /// back as the new instance's starting value.
    /// </summary>
    private static void Write(common.Str obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.Str)) ThrowUnexpectedSubtype(typeof(common.Str), obj.GetType());
        if (obj.value != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.value, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Field 1 is read as a string. A later field 1 in the same message replaces the earlier one.
    /// </summary>
    private static common.Str Read(common.Str obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.Str(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadString(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.Str(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// value is a 64-bit varint written even when zero. PingResponse nests two of these under its
    /// fields 1 and 2.
    /// </summary>
    private static void Write(common.Timestamp obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.Timestamp)) ThrowUnexpectedSubtype(typeof(common.Timestamp), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.value, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reads field 1 as Int64. When filling an existing Timestamp, a message with no field 1 leaves
    /// the old value in place.
    /// </summary>
    private static common.Timestamp Read(common.Timestamp obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.Timestamp(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.Timestamp(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// No declared fields: the body is empty apart from kept extension data.
    /// </summary>
    private static void Write(common.UpdateConfigEvent obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(common.UpdateConfigEvent)) ThrowUnexpectedSubtype(typeof(common.UpdateConfigEvent), obj.GetType());
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Returns a non-null event for any input, with every field stored as extension data.
    /// </summary>
    private static common.UpdateConfigEvent Read(common.UpdateConfigEvent obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new common.UpdateConfigEvent(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new common.UpdateConfigEvent(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Header 1 then the common.Version number. The enum check runs after the header.
    /// </summary>
    private static void Write(common.Version obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(common.Version), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it is a member of common.Version before returning it. The
    /// incoming obj is ignored.
    /// </summary>
    private static common.Version Read(common.Version obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.Version), v)) reader.ThrowEnumException(typeof(common.Version), v); obj = (common.Version)v; }
        return obj;
    }

    /// <summary>
    /// Only login is declared. A null login writes an empty body, apart from kept extension data.
    /// </summary>
    private static void Write(selrizo.Account obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Account)) ThrowUnexpectedSubtype(typeof(selrizo.Account), obj.GetType());
        if (obj.login != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.login, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// When filling obj, a message without field 1 keeps the old login.
    /// </summary>
    private static selrizo.Account Read(selrizo.Account obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Account(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.login = reader.ReadString(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Account(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// All five fields are written in order 1 to 5 even when zero, so a zero-filled instance still
    /// takes ten bytes: five header bytes and five value bytes.
    /// </summary>
    private static void Write(selrizo.ActivityInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ActivityInfo)) ThrowUnexpectedSubtype(typeof(selrizo.ActivityInfo), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.active_time, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.all_time, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.last_active_date, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.launches, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.speed, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Fields may arrive in any order. Each case only assigns, so a duplicated field keeps its last
    /// value.
    /// </summary>
    private static selrizo.ActivityInfo Read(selrizo.ActivityInfo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ActivityInfo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.active_time = reader.ReadInt64(); break;
                case 2: obj.all_time = reader.ReadInt64(); break;
                case 3: obj.last_active_date = reader.ReadInt64(); break;
                case 4: obj.launches = reader.ReadInt32(); break;
                case 5: obj.speed = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ActivityInfo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// common_message (1) and emblem (5) are nested messages left out when null, and alliance_title
    /// (3) is a string left out when null. alliance_id and min_manager_level are always written.
    /// </summary>
    private static void Write(selrizo.AdsChatMessage obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AdsChatMessage)) ThrowUnexpectedSubtype(typeof(selrizo.AdsChatMessage), obj.GetType());
        if (obj.common_message != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.common_message, writer); Write(obj.common_message, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.alliance_id, writer);
        if (obj.alliance_title != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.alliance_title, writer); }
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.min_manager_level, writer);
        if (obj.emblem != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.emblem, writer); Write(obj.emblem, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static selrizo.AdsChatMessage Read(selrizo.AdsChatMessage obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AdsChatMessage(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                // The nested Read receives the existing common_message, so a second field 1 adds
                // to the first instead of replacing it.
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.CommonChatMessage val = Read(obj.common_message, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.common_message = val; } break;
                case 2: obj.alliance_id = reader.ReadInt64(); break;
                case 3: obj.alliance_title = reader.ReadString(); break;
                case 4: obj.min_manager_level = reader.ReadInt32(); break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceEmblem val = Read(obj.emblem, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.emblem = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AdsChatMessage(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// aliance_id is field 1, alliance_short is nested as 2, the counters are 3 to 8, and ads is
    /// nested as 9. Only the two nested members can be left out.
    /// </summary>
    private static void Write(selrizo.Alliance obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Alliance)) ThrowUnexpectedSubtype(typeof(selrizo.Alliance), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.aliance_id, writer);
        if (obj.alliance_short != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.alliance_short, writer); Write(obj.alliance_short, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.creation_date, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.members, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.place, writer);
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.points, writer);
        if (obj.ads != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.ads, writer); Write(obj.ads, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Read widths match Write: aliance_id, creation_date and place are 64-bit, and the other
    /// counters are 32-bit.
    /// </summary>
    private static selrizo.Alliance Read(selrizo.Alliance obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Alliance(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.aliance_id = reader.ReadInt64(); break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceShort val = Read(obj.alliance_short, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.alliance_short = val; } break;
                case 3: obj.country_id = reader.ReadInt32(); break;
                case 4: obj.creation_date = reader.ReadInt64(); break;
                case 5: obj.level = reader.ReadInt32(); break;
                case 6: obj.members = reader.ReadInt32(); break;
                case 7: obj.place = reader.ReadInt64(); break;
                case 8: obj.points = reader.ReadInt32(); break;
                case 9: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceAds val = Read(obj.ads, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.ads = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Alliance(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both fields are always written. ads_date is a 64-bit varint and ads_left_today a 32-bit one.
    /// </summary>
    private static void Write(selrizo.AllianceAds obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceAds)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceAds), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.ads_date, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ads_left_today, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Reached through Alliance field 9. When the Alliance already has ads, that instance is filled
    /// in place instead of a new one being created.
    /// </summary>
    private static selrizo.AllianceAds Read(selrizo.AllianceAds obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceAds(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.ads_date = reader.ReadInt64(); break;
                case 2: obj.ads_left_today = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceAds(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// display_name is the only field that can be left out. player_id, country_id and the two
    /// levels are written even when zero.
    /// </summary>
    private static void Write(selrizo.AllianceAnticipantInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceAnticipantInfo)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceAnticipantInfo), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.player_id, writer);
        if (obj.display_name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.display_name, writer); }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.manager_level, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// FullAllianceInfo reads each of these from a null start, so every list entry is a new object.
    /// </summary>
    private static selrizo.AllianceAnticipantInfo Read(selrizo.AllianceAnticipantInfo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceAnticipantInfo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.player_id = reader.ReadInt64(); break;
                case 2: obj.display_name = reader.ReadString(); break;
                case 3: obj.country_id = reader.ReadInt32(); break;
                case 4: obj.level = reader.ReadInt32(); break;
                case 5: obj.manager_level = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceAnticipantInfo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// alliance_id always goes out first. The chat body is nested under field 2 only when present.
    /// </summary>
    private static void Write(selrizo.AllianceChatMessage obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceChatMessage)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceChatMessage), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.alliance_id, writer);
        if (obj.common_message != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.common_message, writer); Write(obj.common_message, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A field 2 arriving twice adds to the same CommonChatMessage, because the existing member is
    /// passed to the nested Read.
    /// </summary>
    private static selrizo.AllianceChatMessage Read(selrizo.AllianceChatMessage obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceChatMessage(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.alliance_id = reader.ReadInt64(); break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.CommonChatMessage val = Read(obj.common_message, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.common_message = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceChatMessage(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// type and the three colour fields are plain int32 values with no range check, all written
    /// even when zero.
    /// </summary>
    private static void Write(selrizo.AllianceEmblem obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceEmblem)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceEmblem), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.type, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.first_color, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.second_color, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.background_color, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Four int32 fields. Anything above field 4 is kept as extension data.
    /// </summary>
    private static selrizo.AllianceEmblem Read(selrizo.AllianceEmblem obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceEmblem(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.type = reader.ReadInt32(); break;
                case 2: obj.first_color = reader.ReadInt32(); break;
                case 3: obj.second_color = reader.ReadInt32(); break;
                case 4: obj.background_color = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceEmblem(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// AllianceError as a one-field message. An undefined value throws after header 1 is already
    /// written.
    /// </summary>
    private static void Write(selrizo.AllianceError obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.AllianceError), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// The number read must be a member of AllianceError. The returned value never depends on the
    /// obj passed in.
    /// </summary>
    private static selrizo.AllianceError Read(selrizo.AllianceError obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceError), v)) reader.ThrowEnumException(typeof(selrizo.AllianceError), v); obj = (selrizo.AllianceError)v; }
        return obj;
    }

    /// <summary>
    /// Field 4 is never written; the numbering goes from 3 to 5. tshirt is nested under 6, and type
    /// is checked against AllianceEventType.
    /// </summary>
    private static void Write(selrizo.AllianceEventMessage obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceEventMessage)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceEventMessage), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.alliance_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.AllianceEventType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        if (obj.member_name != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.member_name, writer); }
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.date, writer);
        if (obj.tshirt != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.tshirt, writer); Write(obj.tshirt, writer); ProtoWriter.EndSubItem(token, writer); } }
        // new_role is sent only when nonzero. A reader that sees no field 7 leaves new_role at the
        // instance's starting value, so zero comes back only if new instances start at zero.
        if (obj.new_role != 0) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), obj.new_role)) ProtoWriter.ThrowEnumException(writer, obj.new_role); ProtoWriter.WriteInt32((int)obj.new_role, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static selrizo.AllianceEventMessage Read(selrizo.AllianceEventMessage obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceEventMessage(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.alliance_id = reader.ReadInt64(); break;
                // A field 4 sent by the other side has no case here and is kept as extension data.
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceEventType), v)) reader.ThrowEnumException(typeof(selrizo.AllianceEventType), v); obj.type = (selrizo.AllianceEventType)v; } break;
                case 3: obj.member_name = reader.ReadString(); break;
                case 5: obj.date = reader.ReadInt64(); break;
                case 6: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Tshirt val = Read(obj.tshirt, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.tshirt = val; } break;
                case 7: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), v)) reader.ThrowEnumException(typeof(selrizo.AllianceRole), v); obj.new_role = (selrizo.AllianceRole)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceEventMessage(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// AllianceEventType is written as field 1. AllianceEventMessage writes the same enum as its
    /// field 2 instead.
    /// </summary>
    private static void Write(selrizo.AllianceEventType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.AllianceEventType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// A single varint becomes the result. An unlisted number throws before anything is returned.
    /// </summary>
    private static selrizo.AllianceEventType Read(selrizo.AllianceEventType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceEventType), v)) reader.ThrowEnumException(typeof(selrizo.AllianceEventType), v); obj = (selrizo.AllianceEventType)v; }
        return obj;
    }

    /// <summary>
    /// Each alliance gets its own field-1 header and sub-item. An empty list writes no field 1 at
    /// all, and a null element throws at the GetType check in the nested Write.
    /// </summary>
    private static void Write(selrizo.AllianceList obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceList)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceList), obj.GetType());
        foreach (selrizo.Alliance item in obj.alliances) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static selrizo.AllianceList Read(selrizo.AllianceList obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceList(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                // The do-while reads consecutive field-1 entries without going back to the outer
                // loop; TryReadFieldHeader takes the next header only when it is field 1 again.
                // Entries split by other fields are still appended, one run per visit. Each item
                // starts from null, so it is always a new Alliance.
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Alliance val = Read((selrizo.Alliance)null, reader); ProtoReader.EndSubItem(token, reader); obj.alliances.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceList(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Eleven fields, all written except display_name when null. role is checked against
    /// AllianceRole, so a member with an undefined role cannot be serialized.
    /// </summary>
    private static void Write(selrizo.AllianceMemberInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceMemberInfo)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceMemberInfo), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.player_id, writer);
        if (obj.display_name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.display_name, writer); }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.manager_level, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.points, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.prev_season_points, writer);
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.today_points, writer);
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.yesterday_points, writer);
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.vip_lvl, writer);
        ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), obj.role)) ProtoWriter.ThrowEnumException(writer, obj.role); ProtoWriter.WriteInt32((int)obj.role, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// All fields are assigned in whatever order they arrive. role is the only one that can throw,
    /// when its number is not an AllianceRole member.
    /// </summary>
    private static selrizo.AllianceMemberInfo Read(selrizo.AllianceMemberInfo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceMemberInfo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.player_id = reader.ReadInt64(); break;
                case 2: obj.display_name = reader.ReadString(); break;
                case 3: obj.country_id = reader.ReadInt32(); break;
                case 4: obj.level = reader.ReadInt32(); break;
                case 5: obj.manager_level = reader.ReadInt32(); break;
                case 6: obj.points = reader.ReadInt32(); break;
                case 7: obj.prev_season_points = reader.ReadInt32(); break;
                case 8: obj.today_points = reader.ReadInt32(); break;
                case 9: obj.yesterday_points = reader.ReadInt32(); break;
                case 10: obj.vip_lvl = reader.ReadInt32(); break;
                case 11: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), v)) reader.ThrowEnumException(typeof(selrizo.AllianceRole), v); obj.role = (selrizo.AllianceRole)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceMemberInfo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// AlliancePermissions as a one-field message with header 1.
    /// </summary>
    private static void Write(selrizo.AlliancePermissions obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.AlliancePermissions), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads the number and accepts it only if Enum.IsDefined finds it in AlliancePermissions.
    /// </summary>
    private static selrizo.AlliancePermissions Read(selrizo.AlliancePermissions obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AlliancePermissions), v)) reader.ThrowEnumException(typeof(selrizo.AlliancePermissions), v); obj = (selrizo.AlliancePermissions)v; }
        return obj;
    }

    /// <summary>
    /// AllianceRole as a standalone value. AllianceEventMessage, AllianceMemberInfo,
    /// ProfileAlliance and ProfileAllianceRole carry the same enum inside their own fields.
    /// </summary>
    private static void Write(selrizo.AllianceRole obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.AllianceRole), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Replaces obj with the number read once it passes the AllianceRole check.
    /// </summary>
    private static selrizo.AllianceRole Read(selrizo.AllianceRole obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), v)) reader.ThrowEnumException(typeof(selrizo.AllianceRole), v); obj = (selrizo.AllianceRole)v; }
        return obj;
    }

    /// <summary>
    /// title and motto are left out when null. approval is always written, one byte even when
    /// false, and emblem is nested under field 5.
    /// </summary>
    private static void Write(selrizo.AllianceShort obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AllianceShort)) ThrowUnexpectedSubtype(typeof(selrizo.AllianceShort), obj.GetType());
        if (obj.title != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.title, writer); }
        if (obj.motto != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.motto, writer); }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.min_manager_level, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.approval, writer);
        if (obj.emblem != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.emblem, writer); Write(obj.emblem, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// emblem is read into the existing member, so filling an old AllianceShort updates its emblem
    /// in place.
    /// </summary>
    private static selrizo.AllianceShort Read(selrizo.AllianceShort obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AllianceShort(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.title = reader.ReadString(); break;
                case 2: obj.motto = reader.ReadString(); break;
                case 3: obj.min_manager_level = reader.ReadInt32(); break;
                case 4: obj.approval = reader.ReadBoolean(); break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceEmblem val = Read(obj.emblem, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.emblem = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AllianceShort(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Header 1 then the AllianceSortProperty number.
    /// </summary>
    private static void Write(selrizo.AllianceSortProperty obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.AllianceSortProperty), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that AllianceSortProperty does not define.
    /// </summary>
    private static selrizo.AllianceSortProperty Read(selrizo.AllianceSortProperty obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceSortProperty), v)) reader.ThrowEnumException(typeof(selrizo.AllianceSortProperty), v); obj = (selrizo.AllianceSortProperty)v; }
        return obj;
    }

    /// <summary>
    /// player_id is always written. reply is left out when it equals ReplyToJoin value 2.
    /// </summary>
    private static void Write(selrizo.ApproveJoiningToAlliance obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ApproveJoiningToAlliance)) ThrowUnexpectedSubtype(typeof(selrizo.ApproveJoiningToAlliance), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.player_id, writer);
        // A reader that sees no field 2 keeps the instance's starting reply, so value 2 survives
        // only if new instances start at 2.
        if (obj.reply != (selrizo.ReplyToJoin)2) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ReplyToJoin), obj.reply)) ProtoWriter.ThrowEnumException(writer, obj.reply); ProtoWriter.WriteInt32((int)obj.reply, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// reply is read and checked like any enum field. A missing field 2 leaves it untouched.
    /// </summary>
    private static selrizo.ApproveJoiningToAlliance Read(selrizo.ApproveJoiningToAlliance obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ApproveJoiningToAlliance(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.player_id = reader.ReadInt64(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ReplyToJoin), v)) reader.ThrowEnumException(typeof(selrizo.ReplyToJoin), v); obj.reply = (selrizo.ReplyToJoin)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ApproveJoiningToAlliance(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// schema_type is field 1. Each position becomes its own varint under field 2, checked one by
    /// one, so an undefined entry throws partway through with the earlier positions already
    /// written.
    /// </summary>
    private static void Write(selrizo.Arrangement obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Arrangement)) ThrowUnexpectedSubtype(typeof(selrizo.Arrangement), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.schema_type, writer);
        foreach (selrizo.Position item in obj.positions) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), item)) ProtoWriter.ThrowEnumException(writer, item); ProtoWriter.WriteInt32((int)item, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static selrizo.Arrangement Read(selrizo.Arrangement obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Arrangement(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.schema_type = reader.ReadInt32(); break;
                // Positions are appended to the list, so filling an existing Arrangement adds to
                // it instead of replacing it.
                case 2: { int fieldNumber = reader.FieldNumber; do { { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.positions.Add((selrizo.Position)v); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Arrangement(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// role is checked against selrizo.Role here, not AllianceRole.
    /// </summary>
    private static void Write(selrizo.AssignRoleRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.AssignRoleRequest)) ThrowUnexpectedSubtype(typeof(selrizo.AssignRoleRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.player_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Role), obj.role)) ProtoWriter.ThrowEnumException(writer, obj.role); ProtoWriter.WriteInt32((int)obj.role, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// player_id is 64-bit and role is validated. Any other field becomes extension data.
    /// </summary>
    private static selrizo.AssignRoleRequest Read(selrizo.AssignRoleRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.AssignRoleRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.player_id = reader.ReadInt64(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Role), v)) reader.ThrowEnumException(typeof(selrizo.Role), v); obj.role = (selrizo.Role)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.AssignRoleRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both values are 64-bit varints written even when zero. A negative delta costs ten bytes.
    /// </summary>
    private static void Write(selrizo.BoostersChange obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.BoostersChange)) ThrowUnexpectedSubtype(typeof(selrizo.BoostersChange), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.boosters, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.delta, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Fields 1 and 2 are assigned directly. Extra fields go to extension data.
    /// </summary>
    private static selrizo.BoostersChange Read(selrizo.BoostersChange obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.BoostersChange(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.boosters = reader.ReadInt64(); break;
                case 2: obj.delta = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.BoostersChange(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// BuildErrorCode written as header 1 plus number, with the enum check after the header.
    /// </summary>
    private static void Write(selrizo.BuildErrorCode obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.BuildErrorCode), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against BuildErrorCode before returning it.
    /// </summary>
    private static selrizo.BuildErrorCode Read(selrizo.BuildErrorCode obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.BuildErrorCode), v)) reader.ThrowEnumException(typeof(selrizo.BuildErrorCode), v); obj = (selrizo.BuildErrorCode)v; }
        return obj;
    }

    /// <summary>
    /// id, level and build_finish_time are always written. Fields 4 to 7 are left out when zero.
    /// </summary>
    private static void Write(selrizo.Building obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Building)) ThrowUnexpectedSubtype(typeof(selrizo.Building), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.build_finish_time, writer);
        // An omitted amount leaves the read side at the instance's starting value, so filling an
        // old Building keeps its stale amount instead of zero.
        if (obj.available_xp != 0L) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.available_xp, writer); }
        if (obj.available_money != 0L) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.available_money, writer); }
        if (obj.available_union_points != 0L) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.available_union_points, writer); }
        if (obj.position_index != 0) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.position_index, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Seven cases, one per field. Omitted fields 4 to 7 are simply not assigned.
    /// </summary>
    private static selrizo.Building Read(selrizo.Building obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Building(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.id = reader.ReadInt32(); break;
                case 2: obj.level = reader.ReadInt32(); break;
                case 3: obj.build_finish_time = reader.ReadInt64(); break;
                case 4: obj.available_xp = reader.ReadInt64(); break;
                case 5: obj.available_money = reader.ReadInt64(); break;
                case 6: obj.available_union_points = reader.ReadInt64(); break;
                case 7: obj.position_index = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Building(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// building_id and type are always written. position_index is left out when zero, and type must
    /// be a BuildType member.
    /// </summary>
    private static void Write(selrizo.BuildRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.BuildRequest)) ThrowUnexpectedSubtype(typeof(selrizo.BuildRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.building_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.BuildType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        if (obj.position_index != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.position_index, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// position_index stays at the instance's starting value when field 3 is absent.
    /// </summary>
    private static selrizo.BuildRequest Read(selrizo.BuildRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.BuildRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.building_id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.BuildType), v)) reader.ThrowEnumException(typeof(selrizo.BuildType), v); obj.type = (selrizo.BuildType)v; } break;
                case 3: obj.position_index = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.BuildRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// BuildType as a one-field message. BuildRequest writes the same enum as its own field 2.
    /// </summary>
    private static void Write(selrizo.BuildType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.BuildType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads and validates one BuildType value, then returns it.
    /// </summary>
    private static selrizo.BuildType Read(selrizo.BuildType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.BuildType), v)) reader.ThrowEnumException(typeof(selrizo.BuildType), v); obj = (selrizo.BuildType)v; }
        return obj;
    }

    /// <summary>
    /// Header 1 then the CardType number, checked against the enum after the header.
    /// </summary>
    private static void Write(selrizo.CardType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.CardType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// A CardType number outside the enum throws instead of being returned.
    /// </summary>
    private static selrizo.CardType Read(selrizo.CardType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.CardType), v)) reader.ThrowEnumException(typeof(selrizo.CardType), v); obj = (selrizo.CardType)v; }
        return obj;
    }

    /// <summary>
    /// Six scalars are always written, then participants as repeated field 7 and schedule as
    /// repeated field 8, each entry a separate sub-item.
    /// </summary>
    private static void Write(selrizo.Championship obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Championship)) ThrowUnexpectedSubtype(typeof(selrizo.Championship), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.current_division_number, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.current_tour, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.finished, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.bought_match, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.next_match_time, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.refresh_cnt, writer);
        foreach (selrizo.Participant item in obj.participants) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.Tour item in obj.schedule) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static selrizo.Championship Read(selrizo.Championship obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Championship(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.current_division_number = reader.ReadInt32(); break;
                case 2: obj.current_tour = reader.ReadInt32(); break;
                case 3: obj.finished = reader.ReadBoolean(); break;
                case 4: obj.bought_match = reader.ReadBoolean(); break;
                case 5: obj.next_match_time = reader.ReadInt64(); break;
                case 6: obj.refresh_cnt = reader.ReadInt32(); break;
                // Participants are appended after any already in the list, so reading into a
                // reused Championship adds to the old entries.
                case 7: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Participant val = Read((selrizo.Participant)null, reader); ProtoReader.EndSubItem(token, reader); obj.participants.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                // schedule works the same way: each Tour is read from null and appended.
                case 8: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Tour val = Read((selrizo.Tour)null, reader); ProtoReader.EndSubItem(token, reader); obj.schedule.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Championship(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// The two team names are left out when null. tour_number and both scores are always written.
    /// </summary>
    private static void Write(selrizo.ChampionshipMatchResult obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ChampionshipMatchResult)) ThrowUnexpectedSubtype(typeof(selrizo.ChampionshipMatchResult), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.tour_number, writer);
        if (obj.self_team_name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.self_team_name, writer); }
        if (obj.opponent_team_name != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.opponent_team_name, writer); }
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.self_team_score, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.opponent_team_score, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Five plain fields. Absent names stay null on a new instance.
    /// </summary>
    private static selrizo.ChampionshipMatchResult Read(selrizo.ChampionshipMatchResult obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ChampionshipMatchResult(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.tour_number = reader.ReadInt32(); break;
                case 2: obj.self_team_name = reader.ReadString(); break;
                case 3: obj.opponent_team_name = reader.ReadString(); break;
                case 4: obj.self_team_score = reader.ReadInt32(); break;
                case 5: obj.opponent_team_score = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ChampionshipMatchResult(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both numbers are always written as 32-bit varints.
    /// </summary>
    private static void Write(selrizo.ChangeKickerNumber obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ChangeKickerNumber)) ThrowUnexpectedSubtype(typeof(selrizo.ChangeKickerNumber), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.old_kicker_number, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.new_kicker_number, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two int fields. Anything else is kept as extension data.
    /// </summary>
    private static selrizo.ChangeKickerNumber Read(selrizo.ChangeKickerNumber obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ChangeKickerNumber(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.old_kicker_number = reader.ReadInt32(); break;
                case 2: obj.new_kicker_number = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ChangeKickerNumber(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// type, then up to four nested bodies under fields 2 to 5. Every non-null body is written,
    /// whatever type says.
    /// </summary>
    private static void Write(selrizo.ChatMessage obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ChatMessage)) ThrowUnexpectedSubtype(typeof(selrizo.ChatMessage), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ChatMessageType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        if (obj.common_message != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.common_message, writer); Write(obj.common_message, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.ads_message != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.ads_message, writer); Write(obj.ads_message, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.alliance_event_message != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.alliance_event_message, writer); Write(obj.alliance_event_message, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.alliance_message != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.alliance_message, writer); Write(obj.alliance_message, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Each body on the wire is read into the existing member. Bodies not on the wire keep their
    /// earlier values when obj is reused.
    /// </summary>
    private static selrizo.ChatMessage Read(selrizo.ChatMessage obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ChatMessage(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ChatMessageType), v)) reader.ThrowEnumException(typeof(selrizo.ChatMessageType), v); obj.type = (selrizo.ChatMessageType)v; } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.CommonChatMessage val = Read(obj.common_message, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.common_message = val; } break;
                case 3: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AdsChatMessage val = Read(obj.ads_message, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.ads_message = val; } break;
                case 4: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceEventMessage val = Read(obj.alliance_event_message, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.alliance_event_message = val; } break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceChatMessage val = Read(obj.alliance_message, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.alliance_message = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ChatMessage(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// ChatMessageType as a standalone value, header 1 then the number.
    /// </summary>
    private static void Write(selrizo.ChatMessageType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.ChatMessageType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and returns it after checking it against ChatMessageType.
    /// </summary>
    private static selrizo.ChatMessageType Read(selrizo.ChatMessageType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ChatMessageType), v)) reader.ThrowEnumException(typeof(selrizo.ChatMessageType), v); obj = (selrizo.ChatMessageType)v; }
        return obj;
    }

    /// <summary>
    /// type is validated and always written. message is a string under field 2, left out when null.
    /// </summary>
    private static void Write(selrizo.ChatRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ChatRequest)) ThrowUnexpectedSubtype(typeof(selrizo.ChatRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ChatMessageType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        if (obj.message != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.message, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// type is validated on read as on write.
    /// </summary>
    private static selrizo.ChatRequest Read(selrizo.ChatRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ChatRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ChatMessageType), v)) reader.ThrowEnumException(typeof(selrizo.ChatMessageType), v); obj.type = (selrizo.ChatMessageType)v; } break;
                case 2: obj.message = reader.ReadString(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ChatRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Eleven scalars, then language as a string and four optional nested messages. The headers for
    /// fields 16 and 17 take two bytes, because tags from 16 up no longer fit in one varint byte.
    /// </summary>
    private static void Write(selrizo.ClubInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ClubInfo)) ThrowUnexpectedSubtype(typeof(selrizo.ClubInfo), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.money, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.xp, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.boosters, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.manager_xp, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.vip_boosters, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.fans, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.union_points, writer);
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.manager_level, writer);
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.vip_level, writer);
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer);
        if (obj.language != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, writer); ProtoWriter.WriteString(obj.language, writer); }
        ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.nicknameCount, writer);
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.stamina_refresh_count, writer);
        if (obj.arrangement != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.arrangement, writer); Write(obj.arrangement, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.roles != null) { ProtoWriter.WriteFieldHeader(15, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.roles, writer); Write(obj.roles, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.profile_alliance != null) { ProtoWriter.WriteFieldHeader(16, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.profile_alliance, writer); Write(obj.profile_alliance, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.injury != null) { ProtoWriter.WriteFieldHeader(17, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.injury, writer); Write(obj.injury, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The four nested members are read into any existing instances, so a partial update keeps the
    /// parts that were not sent.
    /// </summary>
    private static selrizo.ClubInfo Read(selrizo.ClubInfo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ClubInfo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.money = reader.ReadInt64(); break;
                case 2: obj.xp = reader.ReadInt64(); break;
                case 3: obj.boosters = reader.ReadInt64(); break;
                case 4: obj.manager_xp = reader.ReadInt64(); break;
                case 5: obj.vip_boosters = reader.ReadInt64(); break;
                case 6: obj.fans = reader.ReadInt64(); break;
                case 7: obj.union_points = reader.ReadInt64(); break;
                case 8: obj.manager_level = reader.ReadInt32(); break;
                case 9: obj.vip_level = reader.ReadInt32(); break;
                case 10: obj.country_id = reader.ReadInt32(); break;
                case 11: obj.language = reader.ReadString(); break;
                case 12: obj.nicknameCount = reader.ReadInt32(); break;
                case 13: obj.stamina_refresh_count = reader.ReadInt32(); break;
                case 14: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Arrangement val = Read(obj.arrangement, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.arrangement = val; } break;
                case 15: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.TeamRoles val = Read(obj.roles, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.roles = val; } break;
                case 16: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.ProfileAlliance val = Read(obj.profile_alliance, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.profile_alliance = val; } break;
                case 17: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.InjuryHeal val = Read(obj.injury, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.injury = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ClubInfo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// sender_id and date are always written. The name and text strings, and the nested tshirt, are
    /// left out when null.
    /// </summary>
    private static void Write(selrizo.CommonChatMessage obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.CommonChatMessage)) ThrowUnexpectedSubtype(typeof(selrizo.CommonChatMessage), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.sender_id, writer);
        if (obj.sender_display_name != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.sender_display_name, writer); }
        if (obj.text != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.text, writer); }
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.date, writer);
        if (obj.tshirt != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.tshirt, writer); Write(obj.tshirt, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// tshirt is read into the existing member. The plain fields are assigned as they arrive.
    /// </summary>
    private static selrizo.CommonChatMessage Read(selrizo.CommonChatMessage obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.CommonChatMessage(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.sender_id = reader.ReadInt64(); break;
                case 2: obj.sender_display_name = reader.ReadString(); break;
                case 3: obj.text = reader.ReadString(); break;
                case 4: obj.date = reader.ReadInt64(); break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Tshirt val = Read(obj.tshirt, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.tshirt = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.CommonChatMessage(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// CommonError as a one-field message. The check runs after header 1 is written.
    /// </summary>
    private static void Write(selrizo.CommonError obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.CommonError), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any value CommonError does not list.
    /// </summary>
    private static selrizo.CommonError Read(selrizo.CommonError obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.CommonError), v)) reader.ThrowEnumException(typeof(selrizo.CommonError), v); obj = (selrizo.CommonError)v; }
        return obj;
    }

    /// <summary>
    /// Both members are optional nested messages. A response with neither writes only extension
    /// data.
    /// </summary>
    private static void Write(selrizo.CompleteChampionshipTourResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.CompleteChampionshipTourResponse)) ThrowUnexpectedSubtype(typeof(selrizo.CompleteChampionshipTourResponse), obj.GetType());
        if (obj.championship != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.championship, writer); Write(obj.championship, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.reward != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.reward, writer); Write(obj.reward, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// championship and reward are each read inside their own sub-item and kept only when the
    /// nested Read returns a value.
    /// </summary>
    private static selrizo.CompleteChampionshipTourResponse Read(selrizo.CompleteChampionshipTourResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.CompleteChampionshipTourResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Championship val = Read(obj.championship, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.championship = val; } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Reward val = Read(obj.reward, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.reward = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.CompleteChampionshipTourResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// zone is left out when null. country, stage and isWon are always written, and matches repeats
    /// under field 5.
    /// </summary>
    private static void Write(selrizo.CompleteStageRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.CompleteStageRequest)) ThrowUnexpectedSubtype(typeof(selrizo.CompleteStageRequest), obj.GetType());
        if (obj.zone != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.zone, writer); }
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.stage, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.isWon, writer);
        foreach (selrizo.WTMatch item in obj.matches) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// matches are appended, one new WTMatch per consecutive field-5 entry.
    /// </summary>
    private static selrizo.CompleteStageRequest Read(selrizo.CompleteStageRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.CompleteStageRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.zone = reader.ReadString(); break;
                case 2: obj.country = reader.ReadInt32(); break;
                case 3: obj.stage = reader.ReadInt32(); break;
                case 4: obj.isWon = reader.ReadBoolean(); break;
                case 5: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.WTMatch val = Read((selrizo.WTMatch)null, reader); ProtoReader.EndSubItem(token, reader); obj.matches.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.CompleteStageRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// chat_delimiter is left out when null or when it equals "|".
    /// </summary>
    private static void Write(selrizo.Constants obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Constants)) ThrowUnexpectedSubtype(typeof(selrizo.Constants), obj.GetType());
        // A reader that sees no field 1 keeps the instance's starting delimiter, so "|" comes back
        // only if new instances start with it.
        if (obj.chat_delimiter != null && obj.chat_delimiter != "|") { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.chat_delimiter, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// One string field. Any other field is kept as extension data.
    /// </summary>
    private static selrizo.Constants Read(selrizo.Constants obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Constants(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.chat_delimiter = reader.ReadString(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Constants(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both fields use SignedVariant, the zig-zag form: -1 becomes 1, 1 becomes 2 and -2 becomes 3,
    /// so small negatives take one byte instead of ten.
    /// </summary>
    private static void Write(selrizo.Cooldown obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Cooldown)) ThrowUnexpectedSubtype(typeof(selrizo.Cooldown), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer); ProtoWriter.WriteInt64(obj.end_time, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    private static selrizo.Cooldown Read(selrizo.Cooldown obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Cooldown(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                // Hint switches the reader to zig-zag decoding for this field before the value is
                // read. Without it, a zig-zag 1 would read back as 1 instead of -1.
                case 1: reader.Hint(WireType.SignedVariant); obj.id = reader.ReadInt32(); break;
                case 2: reader.Hint(WireType.SignedVariant); obj.end_time = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Cooldown(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both fields are plain int32 varints, written even when zero.
    /// </summary>
    private static void Write(selrizo.CountryProgress obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.CountryProgress)) ThrowUnexpectedSubtype(typeof(selrizo.CountryProgress), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.coutryCode, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.stage, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// coutryCode is field 1 and stage field 2.
    /// </summary>
    private static selrizo.CountryProgress Read(selrizo.CountryProgress obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.CountryProgress(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.coutryCode = reader.ReadInt32(); break;
                case 2: obj.stage = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.CountryProgress(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Each string is left out when it is null or has no characters, so all three arrive unset in
    /// that case.
    /// </summary>
    private static void Write(selrizo.CreateProfileRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.CreateProfileRequest)) ThrowUnexpectedSubtype(typeof(selrizo.CreateProfileRequest), obj.GetType());
        if (obj.language != null && obj.language != "") { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.language, writer); }
        if (obj.country != null && obj.country != "") { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.country, writer); }
        if (obj.device_model != null && obj.device_model != "") { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.device_model, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Fields left out by the writer keep the instance's starting values.
    /// </summary>
    private static selrizo.CreateProfileRequest Read(selrizo.CreateProfileRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.CreateProfileRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.language = reader.ReadString(); break;
                case 2: obj.country = reader.ReadString(); break;
                case 3: obj.device_model = reader.ReadString(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.CreateProfileRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Every field is optional and left out at its zero, false or null value, so a request carries
    /// only what it sets. speed is a nested common.Int32 under field 9.
    /// </summary>
    private static void Write(selrizo.DebugResources obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.DebugResources)) ThrowUnexpectedSubtype(typeof(selrizo.DebugResources), obj.GetType());
        if (obj.boosters != 0L) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.boosters, writer); }
        if (obj.xp != 0L) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.xp, writer); }
        if (obj.money != 0L) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.money, writer); }
        if (obj.reset != false) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.reset, writer); }
        if (obj.delete != false) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.delete, writer); }
        if (obj.finish_world_tour != false) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.finish_world_tour, writer); }
        if (obj.reset_daily_quests != false) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.reset_daily_quests, writer); }
        if (obj.vip_level != 0) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.vip_level, writer); }
        if (obj.speed != null) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.speed, writer); Write(obj.speed, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.manager_lvl != 0) { ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.manager_lvl, writer); }
        if (obj.cooldown_championship != false) { ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.cooldown_championship, writer); }
        if (obj.fans != 0) { ProtoWriter.WriteFieldHeader(12, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.fans, writer); }
        if (obj.union_points != 0L) { ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.union_points, writer); }
        if (obj.rating_points != 0) { ProtoWriter.WriteFieldHeader(14, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.rating_points, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Fourteen cases. speed is read into any existing common.Int32 so its extension data carries
    /// over.
    /// </summary>
    private static selrizo.DebugResources Read(selrizo.DebugResources obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.DebugResources(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.boosters = reader.ReadInt64(); break;
                case 2: obj.xp = reader.ReadInt64(); break;
                case 3: obj.money = reader.ReadInt64(); break;
                case 4: obj.reset = reader.ReadBoolean(); break;
                case 5: obj.delete = reader.ReadBoolean(); break;
                case 6: obj.finish_world_tour = reader.ReadBoolean(); break;
                case 7: obj.reset_daily_quests = reader.ReadBoolean(); break;
                case 8: obj.vip_level = reader.ReadInt32(); break;
                case 9: { SubItemToken token = ProtoReader.StartSubItem(reader); common.Int32 val = Read(obj.speed, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.speed = val; } break;
                case 10: obj.manager_lvl = reader.ReadInt32(); break;
                case 11: obj.cooldown_championship = reader.ReadBoolean(); break;
                case 12: obj.fans = reader.ReadInt32(); break;
                case 13: obj.union_points = reader.ReadInt64(); break;
                case 14: obj.rating_points = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.DebugResources(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Nineteen fields. Repeated messages (kickers, buildings, specialists, subscription), repeated
    /// strings (tutorials, receipt_id), optional nested messages and display_name are left out when
    /// empty or null. permissions at field 15 is a plain int32 that is always written.
    /// </summary>
    private static void Write(selrizo.DetailedProfile obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.DetailedProfile)) ThrowUnexpectedSubtype(typeof(selrizo.DetailedProfile), obj.GetType());
        foreach (selrizo.Kicker item in obj.kickers) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.Building item in obj.buildings) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.Specialist item in obj.specialists) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.activity_info != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.activity_info, writer); Write(obj.activity_info, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.club_info != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.club_info, writer); Write(obj.club_info, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.transfer != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.transfer, writer); Write(obj.transfer, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.strategy != null) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.strategy, writer); Write(obj.strategy, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.quests != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.quests, writer); Write(obj.quests, writer); ProtoWriter.EndSubItem(token, writer); } }
        // Each tutorial string gets its own field-9 header. An empty list writes no field 9 at
        // all, which a reader cannot tell apart from a list that was never set.
        foreach (System.String item in obj.tutorials) { ProtoWriter.WriteFieldHeader(9, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
        if (obj.tshirt != null) { ProtoWriter.WriteFieldHeader(10, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.tshirt, writer); Write(obj.tshirt, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.pvp_league != null) { ProtoWriter.WriteFieldHeader(11, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.pvp_league, writer); Write(obj.pvp_league, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.Subscription item in obj.subscription) { ProtoWriter.WriteFieldHeader(12, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.display_name != null) { ProtoWriter.WriteFieldHeader(13, WireType.String, writer); ProtoWriter.WriteString(obj.display_name, writer); }
        if (obj.world_tour != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.world_tour, writer); Write(obj.world_tour, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(15, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.permissions, writer);
        foreach (System.String item in obj.receipt_id) { ProtoWriter.WriteFieldHeader(16, WireType.String, writer); ProtoWriter.WriteString(item, writer); }
        if (obj.pvp_tournaments != null) { ProtoWriter.WriteFieldHeader(17, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.pvp_tournaments, writer); Write(obj.pvp_tournaments, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.championship != null) { ProtoWriter.WriteFieldHeader(18, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.championship, writer); Write(obj.championship, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.login_notifications != null) { ProtoWriter.WriteFieldHeader(19, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.login_notifications, writer); Write(obj.login_notifications, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The largest Read here. Repeated fields append and single nested fields fill any existing
    /// member, so reading into an old DetailedProfile adds to its lists.
    /// </summary>
    private static selrizo.DetailedProfile Read(selrizo.DetailedProfile obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.DetailedProfile(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Kicker val = Read((selrizo.Kicker)null, reader); ProtoReader.EndSubItem(token, reader); obj.kickers.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Building val = Read((selrizo.Building)null, reader); ProtoReader.EndSubItem(token, reader); obj.buildings.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 3: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Specialist val = Read((selrizo.Specialist)null, reader); ProtoReader.EndSubItem(token, reader); obj.specialists.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 4: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.ActivityInfo val = Read(obj.activity_info, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.activity_info = val; } break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.ClubInfo val = Read(obj.club_info, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.club_info = val; } break;
                case 6: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Transfer val = Read(obj.transfer, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.transfer = val; } break;
                case 7: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Strategy val = Read(obj.strategy, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.strategy = val; } break;
                case 8: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Quests val = Read(obj.quests, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.quests = val; } break;
                // Repeated strings are appended one per consecutive field-9 entry, with no extra
                // sub-item.
                case 9: { int fieldNumber = reader.FieldNumber; do { obj.tutorials.Add(reader.ReadString()); } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 10: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Tshirt val = Read(obj.tshirt, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.tshirt = val; } break;
                case 11: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.ProfilePvPLeague val = Read(obj.pvp_league, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.pvp_league = val; } break;
                case 12: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Subscription val = Read((selrizo.Subscription)null, reader); ProtoReader.EndSubItem(token, reader); obj.subscription.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 13: obj.display_name = reader.ReadString(); break;
                case 14: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.WorldTour val = Read(obj.world_tour, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.world_tour = val; } break;
                case 15: obj.permissions = reader.ReadInt32(); break;
                // receipt_id follows the same pattern as tutorials, under field 16.
                case 16: { int fieldNumber = reader.FieldNumber; do { obj.receipt_id.Add(reader.ReadString()); } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 17: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.PvPTournaments val = Read(obj.pvp_tournaments, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.pvp_tournaments = val; } break;
                case 18: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Championship val = Read(obj.championship, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.championship = val; } break;
                case 19: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.LoginNotifications val = Read(obj.login_notifications, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.login_notifications = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.DetailedProfile(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// active is always written. pack_id is left out when zero.
    /// </summary>
    private static void Write(selrizo.DoubleBoosters obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.DoubleBoosters)) ThrowUnexpectedSubtype(typeof(selrizo.DoubleBoosters), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.active, writer);
        if (obj.pack_id != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.pack_id, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A missing field 2 leaves pack_id at the instance's starting value.
    /// </summary>
    private static selrizo.DoubleBoosters Read(selrizo.DoubleBoosters obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.DoubleBoosters(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.active = reader.ReadBoolean(); break;
                case 2: obj.pack_id = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.DoubleBoosters(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// active is always written. end_time is left out when zero.
    /// </summary>
    private static void Write(selrizo.Euro obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Euro)) ThrowUnexpectedSubtype(typeof(selrizo.Euro), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.active, writer);
        if (obj.end_time != 0L) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.end_time, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields. end_time keeps the instance's starting value when absent.
    /// </summary>
    private static selrizo.Euro Read(selrizo.Euro obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Euro(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.active = reader.ReadBoolean(); break;
                case 2: obj.end_time = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Euro(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// currency is field 1 and type is field 3; field 2 is never written.
    /// </summary>
    private static void Write(selrizo.ExchangeBoosters obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ExchangeBoosters)) ThrowUnexpectedSubtype(typeof(selrizo.ExchangeBoosters), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.currency, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ResourceType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A field 2 arriving from the other side falls to the default case and is kept as extension
    /// data.
    /// </summary>
    private static selrizo.ExchangeBoosters Read(selrizo.ExchangeBoosters obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ExchangeBoosters(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.currency = reader.ReadInt64(); break;
                case 3: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ResourceType), v)) reader.ThrowEnumException(typeof(selrizo.ResourceType), v); obj.type = (selrizo.ResourceType)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ExchangeBoosters(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// alliance is nested under field 1 when present. members and anticipants repeat under 2 and 3,
    /// one sub-item per entry.
    /// </summary>
    private static void Write(selrizo.FullAllianceInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.FullAllianceInfo)) ThrowUnexpectedSubtype(typeof(selrizo.FullAllianceInfo), obj.GetType());
        if (obj.alliance != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.alliance, writer); Write(obj.alliance, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.AllianceMemberInfo item in obj.members) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.AllianceAnticipantInfo item in obj.anticipants) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Both lists are appended to. alliance is read into the existing member.
    /// </summary>
    private static selrizo.FullAllianceInfo Read(selrizo.FullAllianceInfo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.FullAllianceInfo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Alliance val = Read(obj.alliance, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.alliance = val; } break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceMemberInfo val = Read((selrizo.AllianceMemberInfo)null, reader); ProtoReader.EndSubItem(token, reader); obj.members.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 3: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.AllianceAnticipantInfo val = Read((selrizo.AllianceAnticipantInfo)null, reader); ProtoReader.EndSubItem(token, reader); obj.anticipants.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.FullAllianceInfo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// One int32, always written.
    /// </summary>
    private static void Write(selrizo.GenerateTeamRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.GenerateTeamRequest)) ThrowUnexpectedSubtype(typeof(selrizo.GenerateTeamRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Field 1 sets country_id. Any other field is kept as extension data.
    /// </summary>
    private static selrizo.GenerateTeamRequest Read(selrizo.GenerateTeamRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.GenerateTeamRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.country_id = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.GenerateTeamRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// One boolean, always written even when false.
    /// </summary>
    private static void Write(selrizo.GenerateTransfer obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.GenerateTransfer)) ThrowUnexpectedSubtype(typeof(selrizo.GenerateTransfer), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.boosters, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Field 1 sets boosters. Other fields are kept as extension data.
    /// </summary>
    private static selrizo.GenerateTransfer Read(selrizo.GenerateTransfer obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.GenerateTransfer(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.boosters = reader.ReadBoolean(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.GenerateTransfer(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// page and items_per_page are always written. sort_order and sort_property are left out when
    /// they equal enum value 1, title when null or without characters, and id when zero. A request
    /// for page 2 with 20 items and nothing else set encodes in four bytes.
    /// </summary>
    private static void Write(selrizo.GetAlliancesRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.GetAlliancesRequest)) ThrowUnexpectedSubtype(typeof(selrizo.GetAlliancesRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.page, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.items_per_page, writer);
        if (obj.sort_order != (common.SortOrder)1) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); if (!Enum.IsDefined(typeof(common.SortOrder), obj.sort_order)) ProtoWriter.ThrowEnumException(writer, obj.sort_order); ProtoWriter.WriteInt32((int)obj.sort_order, writer); }
        if (obj.sort_property != (selrizo.AllianceSortProperty)1) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.AllianceSortProperty), obj.sort_property)) ProtoWriter.ThrowEnumException(writer, obj.sort_property); ProtoWriter.WriteInt32((int)obj.sort_property, writer); }
        if (obj.title != null && obj.title != "") { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.title, writer); }
        if (obj.id != 0L) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.id, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Each omitted field keeps the new instance's starting value, so the defaults above come back
    /// only if instances start with them.
    /// </summary>
    private static selrizo.GetAlliancesRequest Read(selrizo.GetAlliancesRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.GetAlliancesRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.page = reader.ReadInt32(); break;
                case 2: obj.items_per_page = reader.ReadInt32(); break;
                case 3: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(common.SortOrder), v)) reader.ThrowEnumException(typeof(common.SortOrder), v); obj.sort_order = (common.SortOrder)v; } break;
                case 4: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceSortProperty), v)) reader.ThrowEnumException(typeof(selrizo.AllianceSortProperty), v); obj.sort_property = (selrizo.AllianceSortProperty)v; } break;
                case 5: obj.title = reader.ReadString(); break;
                case 6: obj.id = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.GetAlliancesRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// HeadPart written as a one-field message. Kicker stores its head_parts as plain ints, not
    /// through this enum.
    /// </summary>
    private static void Write(selrizo.HeadPart obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.HeadPart), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against HeadPart.
    /// </summary>
    private static selrizo.HeadPart Read(selrizo.HeadPart obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.HeadPart), v)) reader.ThrowEnumException(typeof(selrizo.HeadPart), v); obj = (selrizo.HeadPart)v; }
        return obj;
    }

    /// <summary>
    /// kicker_id is always written, then two enums: specialist as SpecialistType and currency_type
    /// as ResourceType, each checked before its value is written.
    /// </summary>
    private static void Write(selrizo.HealInjuryRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.HealInjuryRequest)) ThrowUnexpectedSubtype(typeof(selrizo.HealInjuryRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.SpecialistType), obj.specialist)) ProtoWriter.ThrowEnumException(writer, obj.specialist); ProtoWriter.WriteInt32((int)obj.specialist, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ResourceType), obj.currency_type)) ProtoWriter.ThrowEnumException(writer, obj.currency_type); ProtoWriter.WriteInt32((int)obj.currency_type, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Both enum fields are validated on read, so an unknown specialist or currency throws.
    /// </summary>
    private static selrizo.HealInjuryRequest Read(selrizo.HealInjuryRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.HealInjuryRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.kicker_id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.SpecialistType), v)) reader.ThrowEnumException(typeof(selrizo.SpecialistType), v); obj.specialist = (selrizo.SpecialistType)v; } break;
                case 3: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ResourceType), v)) reader.ThrowEnumException(typeof(selrizo.ResourceType), v); obj.currency_type = (selrizo.ResourceType)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.HealInjuryRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both counts are always written as int32 varints.
    /// </summary>
    private static void Write(selrizo.HealInjuryResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.HealInjuryResponse)) ThrowUnexpectedSubtype(typeof(selrizo.HealInjuryResponse), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.light_injury_count, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.heavy_injury_count, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two int fields read as they arrive.
    /// </summary>
    private static selrizo.HealInjuryResponse Read(selrizo.HealInjuryResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.HealInjuryResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.light_injury_count = reader.ReadInt32(); break;
                case 2: obj.heavy_injury_count = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.HealInjuryResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// type is validated and always written. currency is nested as an Int64ValueAndDelta, and
    /// initiator is a string left out when null.
    /// </summary>
    private static void Write(selrizo.Income obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Income)) ThrowUnexpectedSubtype(typeof(selrizo.Income), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ResourceType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        if (obj.currency != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.currency, writer); Write(obj.currency, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.initiator != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.initiator, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// currency is read into any existing member. type throws for a ResourceType it does not
    /// define.
    /// </summary>
    private static selrizo.Income Read(selrizo.Income obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Income(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ResourceType), v)) reader.ThrowEnumException(typeof(selrizo.ResourceType), v); obj.type = (selrizo.ResourceType)v; } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.currency, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.currency = val; } break;
                case 3: obj.initiator = reader.ReadString(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Income(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Only kickers, a repeated nested field 1. An empty team writes nothing.
    /// </summary>
    private static void Write(selrizo.InitialTeam obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.InitialTeam)) ThrowUnexpectedSubtype(typeof(selrizo.InitialTeam), obj.GetType());
        foreach (selrizo.Kicker item in obj.kickers) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Each kicker is read from null and appended.
    /// </summary>
    private static selrizo.InitialTeam Read(selrizo.InitialTeam obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.InitialTeam(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Kicker val = Read((selrizo.Kicker)null, reader); ProtoReader.EndSubItem(token, reader); obj.kickers.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.InitialTeam(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Three counters always written: two 32-bit counts and a 64-bit time.
    /// </summary>
    private static void Write(selrizo.InjuryHeal obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.InjuryHeal)) ThrowUnexpectedSubtype(typeof(selrizo.InjuryHeal), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.light_injury_count, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.heavy_injury_count, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.injury_daily_time, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Three plain fields. Absent ones keep their starting values.
    /// </summary>
    private static selrizo.InjuryHeal Read(selrizo.InjuryHeal obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.InjuryHeal(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.light_injury_count = reader.ReadInt32(); break;
                case 2: obj.heavy_injury_count = reader.ReadInt32(); break;
                case 3: obj.injury_daily_time = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.InjuryHeal(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// One repeated nested field of InjuryKicker entries.
    /// </summary>
    private static void Write(selrizo.InjuryKickersResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.InjuryKickersResponse)) ThrowUnexpectedSubtype(typeof(selrizo.InjuryKickersResponse), obj.GetType());
        foreach (selrizo.InjuryKickersResponse.InjuryKicker item in obj.kickers) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Entries are appended. Filling an existing response adds to its list.
    /// </summary>
    private static selrizo.InjuryKickersResponse Read(selrizo.InjuryKickersResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.InjuryKickersResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.InjuryKickersResponse.InjuryKicker val = Read((selrizo.InjuryKickersResponse.InjuryKicker)null, reader); ProtoReader.EndSubItem(token, reader); obj.kickers.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.InjuryKickersResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// stamina goes out as Fixed32, a 4-byte single, so it costs the same whatever its value.
    /// injury is checked against InjuryType.
    /// </summary>
    private static void Write(selrizo.InjuryKickersResponse.InjuryKicker obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.InjuryKickersResponse.InjuryKicker)) ThrowUnexpectedSubtype(typeof(selrizo.InjuryKickersResponse.InjuryKicker), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.InjuryType), obj.injury)) ProtoWriter.ThrowEnumException(writer, obj.injury); ProtoWriter.WriteInt32((int)obj.injury, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.injury_update_time, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.stamina, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// stamina is read with ReadSingle to match the Fixed32 wire type used on write.
    /// </summary>
    private static selrizo.InjuryKickersResponse.InjuryKicker Read(selrizo.InjuryKickersResponse.InjuryKicker obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.InjuryKickersResponse.InjuryKicker(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.kicker_id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.InjuryType), v)) reader.ThrowEnumException(typeof(selrizo.InjuryType), v); obj.injury = (selrizo.InjuryType)v; } break;
                case 3: obj.injury_update_time = reader.ReadInt64(); break;
                case 4: obj.stamina = reader.ReadSingle(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.InjuryKickersResponse.InjuryKicker(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// InjuryType as a one-field message. Kicker, InjuryKicker and UpdatedKicker carry it inline
    /// instead.
    /// </summary>
    private static void Write(selrizo.InjuryType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.InjuryType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that InjuryType does not define.
    /// </summary>
    private static selrizo.InjuryType Read(selrizo.InjuryType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.InjuryType), v)) reader.ThrowEnumException(typeof(selrizo.InjuryType), v); obj = (selrizo.InjuryType)v; }
        return obj;
    }

    /// <summary>
    /// Both int32 values are plain varints. A negative delta such as -5 takes ten bytes, because
    /// Variant sign-extends it.
    /// </summary>
    private static void Write(selrizo.Int32ValueAndDelta obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Int32ValueAndDelta)) ThrowUnexpectedSubtype(typeof(selrizo.Int32ValueAndDelta), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.value, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.delta, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// value is field 1 and delta field 2, read as they arrive.
    /// </summary>
    private static selrizo.Int32ValueAndDelta Read(selrizo.Int32ValueAndDelta obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Int32ValueAndDelta(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadInt32(); break;
                case 2: obj.delta = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Int32ValueAndDelta(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// The 64-bit form of Int32ValueAndDelta. Reward, Income, SellKickerResponse and
    /// WithdrawBuildingResource nest it.
    /// </summary>
    private static void Write(selrizo.Int64ValueAndDelta obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Int64ValueAndDelta)) ThrowUnexpectedSubtype(typeof(selrizo.Int64ValueAndDelta), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.value, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.delta, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two 64-bit fields. When filling an existing instance, an absent delta keeps its old value.
    /// </summary>
    private static selrizo.Int64ValueAndDelta Read(selrizo.Int64ValueAndDelta obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Int64ValueAndDelta(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.value = reader.ReadInt64(); break;
                case 2: obj.delta = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Int64ValueAndDelta(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// reply is always written here, even when it equals the value ApproveJoiningToAlliance leaves
    /// out.
    /// </summary>
    private static void Write(selrizo.JoiningToAlliance obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.JoiningToAlliance)) ThrowUnexpectedSubtype(typeof(selrizo.JoiningToAlliance), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.alliance_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ReplyToJoin), obj.reply)) ProtoWriter.ThrowEnumException(writer, obj.reply); ProtoWriter.WriteInt32((int)obj.reply, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// reply is validated against ReplyToJoin on read.
    /// </summary>
    private static selrizo.JoiningToAlliance Read(selrizo.JoiningToAlliance obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.JoiningToAlliance(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.alliance_id = reader.ReadInt64(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ReplyToJoin), v)) reader.ThrowEnumException(typeof(selrizo.ReplyToJoin), v); obj.reply = (selrizo.ReplyToJoin)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.JoiningToAlliance(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both fields are always written: alliace_id as a 64-bit varint and need_to_approval as a
    /// boolean.
    /// </summary>
    private static void Write(selrizo.JoinToAllianceResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.JoinToAllianceResponse)) ThrowUnexpectedSubtype(typeof(selrizo.JoinToAllianceResponse), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.alliace_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.need_to_approval, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields. Anything else goes to extension data.
    /// </summary>
    private static selrizo.JoinToAllianceResponse Read(selrizo.JoinToAllianceResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.JoinToAllianceResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.alliace_id = reader.ReadInt64(); break;
                case 2: obj.need_to_approval = reader.ReadBoolean(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.JoinToAllianceResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Twenty-nine fields. The five Position fields and injury are validated, skill and extra_skill
    /// are optional nested Skill messages, and perks and head_parts repeat. Headers for fields 16
    /// to 29 take two bytes each.
    /// </summary>
    private static void Write(selrizo.Kicker obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Kicker)) ThrowUnexpectedSubtype(typeof(selrizo.Kicker), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.number, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer);
        if (obj.first_name_ru != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.first_name_ru, writer); }
        if (obj.last_name_ru != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); ProtoWriter.WriteString(obj.last_name_ru, writer); }
        if (obj.first_name_en != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); ProtoWriter.WriteString(obj.first_name_en, writer); }
        if (obj.last_name_en != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); ProtoWriter.WriteString(obj.last_name_en, writer); }
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.position)) ProtoWriter.ThrowEnumException(writer, obj.position); ProtoWriter.WriteInt32((int)obj.position, writer);
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.current_position)) ProtoWriter.ThrowEnumException(writer, obj.current_position); ProtoWriter.WriteInt32((int)obj.current_position, writer);
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.default_position)) ProtoWriter.ThrowEnumException(writer, obj.default_position); ProtoWriter.WriteInt32((int)obj.default_position, writer);
        ProtoWriter.WriteFieldHeader(10, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.saved_position)) ProtoWriter.ThrowEnumException(writer, obj.saved_position); ProtoWriter.WriteInt32((int)obj.saved_position, writer);
        ProtoWriter.WriteFieldHeader(11, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        // stamina is a Fixed32 single, four value bytes whatever its size.
        ProtoWriter.WriteFieldHeader(12, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.stamina, writer);
        ProtoWriter.WriteFieldHeader(13, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.talent, writer);
        if (obj.skill != null) { ProtoWriter.WriteFieldHeader(14, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.skill, writer); Write(obj.skill, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.extra_skill != null) { ProtoWriter.WriteFieldHeader(15, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.extra_skill, writer); Write(obj.extra_skill, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(16, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.InjuryType), obj.injury)) ProtoWriter.ThrowEnumException(writer, obj.injury); ProtoWriter.WriteInt32((int)obj.injury, writer);
        ProtoWriter.WriteFieldHeader(17, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.injury_update_time, writer);
        ProtoWriter.WriteFieldHeader(18, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.disqual, writer);
        ProtoWriter.WriteFieldHeader(19, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.yellows, writer);
        ProtoWriter.WriteFieldHeader(20, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.reds, writer);
        ProtoWriter.WriteFieldHeader(21, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.combination)) ProtoWriter.ThrowEnumException(writer, obj.combination); ProtoWriter.WriteInt32((int)obj.combination, writer);
        ProtoWriter.WriteFieldHeader(22, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.skill_points, writer);
        ProtoWriter.WriteFieldHeader(23, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.training_end_date, writer);
        ProtoWriter.WriteFieldHeader(24, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.price, writer);
        foreach (selrizo.Perk item in obj.perks) { ProtoWriter.WriteFieldHeader(25, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        // Each head part is its own unpacked varint under field 26. An empty list writes nothing.
        foreach (System.Int32 item in obj.head_parts) { ProtoWriter.WriteFieldHeader(26, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
        if (obj.master_class != null) { ProtoWriter.WriteFieldHeader(27, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.master_class, writer); Write(obj.master_class, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.rarity, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// perks and head_parts are appended, and skill, extra_skill and master_class are read into the
    /// existing members, so reading into a reused Kicker adds to its lists.
    /// </summary>
    private static selrizo.Kicker Read(selrizo.Kicker obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Kicker(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.number = reader.ReadInt32(); break;
                case 2: obj.country_id = reader.ReadInt32(); break;
                case 3: obj.first_name_ru = reader.ReadString(); break;
                case 4: obj.last_name_ru = reader.ReadString(); break;
                case 5: obj.first_name_en = reader.ReadString(); break;
                case 6: obj.last_name_en = reader.ReadString(); break;
                case 7: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.position = (selrizo.Position)v; } break;
                case 8: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.current_position = (selrizo.Position)v; } break;
                case 9: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.default_position = (selrizo.Position)v; } break;
                case 10: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.saved_position = (selrizo.Position)v; } break;
                case 11: obj.level = reader.ReadInt32(); break;
                case 12: obj.stamina = reader.ReadSingle(); break;
                case 13: obj.talent = reader.ReadInt32(); break;
                case 14: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Skill val = Read(obj.skill, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.skill = val; } break;
                case 15: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Skill val = Read(obj.extra_skill, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.extra_skill = val; } break;
                case 16: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.InjuryType), v)) reader.ThrowEnumException(typeof(selrizo.InjuryType), v); obj.injury = (selrizo.InjuryType)v; } break;
                case 17: obj.injury_update_time = reader.ReadInt64(); break;
                case 18: obj.disqual = reader.ReadInt32(); break;
                case 19: obj.yellows = reader.ReadInt32(); break;
                case 20: obj.reds = reader.ReadInt32(); break;
                case 21: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.combination = (selrizo.Position)v; } break;
                case 22: obj.skill_points = reader.ReadInt32(); break;
                case 23: obj.training_end_date = reader.ReadInt64(); break;
                case 24: obj.price = reader.ReadInt64(); break;
                case 25: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Perk val = Read((selrizo.Perk)null, reader); ProtoReader.EndSubItem(token, reader); obj.perks.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                // head_parts are read as plain ints, one per consecutive field-26 entry, with no
                // enum check.
                case 26: { int fieldNumber = reader.FieldNumber; do { obj.head_parts.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 27: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.MasterClass val = Read(obj.master_class, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.master_class = val; } break;
                case 28: obj.id = reader.ReadInt32(); break;
                case 29: obj.rarity = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Kicker(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// kicker_id is zig-zag encoded, so -1 takes one byte. Both positions are checked against
    /// Position.
    /// </summary>
    private static void Write(selrizo.KickerArrangement obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.KickerArrangement)) ThrowUnexpectedSubtype(typeof(selrizo.KickerArrangement), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.default_position)) ProtoWriter.ThrowEnumException(writer, obj.default_position); ProtoWriter.WriteInt32((int)obj.default_position, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.saved_position)) ProtoWriter.ThrowEnumException(writer, obj.saved_position); ProtoWriter.WriteInt32((int)obj.saved_position, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The SignedVariant hint on field 1 must match the zig-zag encoding used by Write.
    /// </summary>
    private static selrizo.KickerArrangement Read(selrizo.KickerArrangement obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.KickerArrangement(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: reader.Hint(WireType.SignedVariant); obj.kicker_id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.default_position = (selrizo.Position)v; } break;
                case 3: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.saved_position = (selrizo.Position)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.KickerArrangement(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// KickerPosition as a one-field message, with the enum check after header 1.
    /// </summary>
    private static void Write(selrizo.KickerPosition obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.KickerPosition), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against KickerPosition.
    /// </summary>
    private static selrizo.KickerPosition Read(selrizo.KickerPosition obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.KickerPosition), v)) reader.ThrowEnumException(typeof(selrizo.KickerPosition), v); obj = (selrizo.KickerPosition)v; }
        return obj;
    }

    /// <summary>
    /// One optional nested field. A promo with no details writes only extension data.
    /// </summary>
    private static void Write(selrizo.KickersPromo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.KickersPromo)) ThrowUnexpectedSubtype(typeof(selrizo.KickersPromo), obj.GetType());
        if (obj.details != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.details, writer); Write(obj.details, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// details is read into the existing member when there is one.
    /// </summary>
    private static selrizo.KickersPromo Read(selrizo.KickersPromo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.KickersPromo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.KickersPromoDetails val = Read(obj.details, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.details = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.KickersPromo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// pack_id and end_time are always written, then the kickers repeat under field 3.
    /// </summary>
    private static void Write(selrizo.KickersPromoDetails obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.KickersPromoDetails)) ThrowUnexpectedSubtype(typeof(selrizo.KickersPromoDetails), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.pack_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.end_time, writer);
        foreach (selrizo.Kicker item in obj.kickers) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Kickers are appended, each read from null.
    /// </summary>
    private static selrizo.KickersPromoDetails Read(selrizo.KickersPromoDetails obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.KickersPromoDetails(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.pack_id = reader.ReadInt32(); break;
                case 2: obj.end_time = reader.ReadInt64(); break;
                case 3: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Kicker val = Read((selrizo.Kicker)null, reader); ProtoReader.EndSubItem(token, reader); obj.kickers.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.KickersPromoDetails(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// end_time, id and level are always written. xp_left is left out when zero.
    /// </summary>
    private static void Write(selrizo.LevelUpResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.LevelUpResponse)) ThrowUnexpectedSubtype(typeof(selrizo.LevelUpResponse), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.end_time, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        if (obj.xp_left != 0L) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.xp_left, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A missing field 4 leaves xp_left at the instance's starting value.
    /// </summary>
    private static selrizo.LevelUpResponse Read(selrizo.LevelUpResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.LevelUpResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.end_time = reader.ReadInt64(); break;
                case 2: obj.id = reader.ReadInt32(); break;
                case 3: obj.level = reader.ReadInt32(); break;
                case 4: obj.xp_left = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.LevelUpResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// season_change and apps_flyer_confirm are sent only when true, transfers_updated always, and
    /// pvp_match_id_to_restore only when it is not -1. Field 3 is never written.
    /// </summary>
    private static void Write(selrizo.LoginNotifications obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.LoginNotifications)) ThrowUnexpectedSubtype(typeof(selrizo.LoginNotifications), obj.GetType());
        if (obj.season_change != false) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.season_change, writer); }
        if (obj.joining_to_alliance != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.joining_to_alliance, writer); Write(obj.joining_to_alliance, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.promo_notification != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.promo_notification, writer); Write(obj.promo_notification, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.tournament_notification != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.tournament_notification, writer); Write(obj.tournament_notification, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.transfers_updated, writer);
        if (obj.apps_flyer_confirm != false) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.apps_flyer_confirm, writer); }
        // With the id at -1 nothing is written for field 8, so a reader gets -1 back only if new
        // instances start at -1.
        if (obj.pvp_match_id_to_restore != -1L) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.pvp_match_id_to_restore, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A field 3 from the other side is kept as extension data. The nested notifications are read
    /// into any existing members.
    /// </summary>
    private static selrizo.LoginNotifications Read(selrizo.LoginNotifications obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.LoginNotifications(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.season_change = reader.ReadBoolean(); break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.JoiningToAlliance val = Read(obj.joining_to_alliance, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.joining_to_alliance = val; } break;
                case 4: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.PromoNotification val = Read(obj.promo_notification, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.promo_notification = val; } break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.PvPTournamentNotification val = Read(obj.tournament_notification, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.tournament_notification = val; } break;
                case 6: obj.transfers_updated = reader.ReadBoolean(); break;
                case 7: obj.apps_flyer_confirm = reader.ReadBoolean(); break;
                case 8: obj.pvp_match_id_to_restore = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.LoginNotifications(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// masterClassEndDate is a 64-bit varint. masterClassType is checked against MasterClassType
    /// before writing.
    /// </summary>
    private static void Write(selrizo.MasterClass obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.MasterClass)) ThrowUnexpectedSubtype(typeof(selrizo.MasterClass), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.masterClassEndDate, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), obj.masterClassType)) ProtoWriter.ThrowEnumException(writer, obj.masterClassType); ProtoWriter.WriteInt32((int)obj.masterClassType, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields. The enum one throws on an unlisted number.
    /// </summary>
    private static selrizo.MasterClass Read(selrizo.MasterClass obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.MasterClass(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.masterClassEndDate = reader.ReadInt64(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), v)) reader.ThrowEnumException(typeof(selrizo.MasterClassType), v); obj.masterClassType = (selrizo.MasterClassType)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.MasterClass(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// kicker_id is zig-zag encoded. combination is sent only when nonzero, and perk is nested
    /// under field 3 when present.
    /// </summary>
    private static void Write(selrizo.MasterClassComplete obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.MasterClassComplete)) ThrowUnexpectedSubtype(typeof(selrizo.MasterClassComplete), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        if (obj.combination != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.combination)) ProtoWriter.ThrowEnumException(writer, obj.combination); ProtoWriter.WriteInt32((int)obj.combination, writer); }
        if (obj.perk != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.perk, writer); Write(obj.perk, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// kicker_id needs the SignedVariant hint to decode. combination keeps its starting value when
    /// field 2 is absent.
    /// </summary>
    private static selrizo.MasterClassComplete Read(selrizo.MasterClassComplete obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.MasterClassComplete(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: reader.Hint(WireType.SignedVariant); obj.kicker_id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.combination = (selrizo.Position)v; } break;
                case 3: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Perk val = Read(obj.perk, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.perk = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.MasterClassComplete(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// kicker_id is zig-zag encoded. combinations repeat as unpacked enum varints under field 2 and
    /// perks as sub-items under field 3.
    /// </summary>
    private static void Write(selrizo.MasterClassResult obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.MasterClassResult)) ThrowUnexpectedSubtype(typeof(selrizo.MasterClassResult), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        foreach (selrizo.Position item in obj.combinations) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), item)) ProtoWriter.ThrowEnumException(writer, item); ProtoWriter.WriteInt32((int)item, writer); }
        foreach (selrizo.Perk item in obj.perks) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Both lists are appended to. Each combination is checked against Position as it is read.
    /// </summary>
    private static selrizo.MasterClassResult Read(selrizo.MasterClassResult obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.MasterClassResult(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: reader.Hint(WireType.SignedVariant); obj.kicker_id = reader.ReadInt32(); break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.combinations.Add((selrizo.Position)v); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 3: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Perk val = Read((selrizo.Perk)null, reader); ProtoReader.EndSubItem(token, reader); obj.perks.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.MasterClassResult(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// type is field 1 and kicker_id field 2; only the id uses zig-zag.
    /// </summary>
    private static void Write(selrizo.MasterClassStartRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.MasterClassStartRequest)) ThrowUnexpectedSubtype(typeof(selrizo.MasterClassStartRequest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The hint is on field 2 here, not field 1, matching the field order in Write.
    /// </summary>
    private static selrizo.MasterClassStartRequest Read(selrizo.MasterClassStartRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.MasterClassStartRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), v)) reader.ThrowEnumException(typeof(selrizo.MasterClassType), v); obj.type = (selrizo.MasterClassType)v; } break;
                case 2: reader.Hint(WireType.SignedVariant); obj.kicker_id = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.MasterClassStartRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// kicker_id and end_time are both zig-zag encoded. A negative end_time such as -1 takes one
    /// byte.
    /// </summary>
    private static void Write(selrizo.MasterClassStartResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.MasterClassStartResponse)) ThrowUnexpectedSubtype(typeof(selrizo.MasterClassStartResponse), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.SignedVariant, writer); ProtoWriter.WriteInt64(obj.end_time, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The SignedVariant hints on fields 2 and 3 must match the encoding in Write.
    /// </summary>
    private static selrizo.MasterClassStartResponse Read(selrizo.MasterClassStartResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.MasterClassStartResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), v)) reader.ThrowEnumException(typeof(selrizo.MasterClassType), v); obj.type = (selrizo.MasterClassType)v; } break;
                case 2: reader.Hint(WireType.SignedVariant); obj.kicker_id = reader.ReadInt32(); break;
                case 3: reader.Hint(WireType.SignedVariant); obj.end_time = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.MasterClassStartResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// MasterClassType as a one-field message. MasterClass and the start request and response carry
    /// it inline.
    /// </summary>
    private static void Write(selrizo.MasterClassType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.MasterClassType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and returns it once MasterClassType accepts it.
    /// </summary>
    private static selrizo.MasterClassType Read(selrizo.MasterClassType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.MasterClassType), v)) reader.ThrowEnumException(typeof(selrizo.MasterClassType), v); obj = (selrizo.MasterClassType)v; }
        return obj;
    }

    /// <summary>
    /// The two team names are left out when null. Both scores are always written.
    /// </summary>
    private static void Write(selrizo.Match obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Match)) ThrowUnexpectedSubtype(typeof(selrizo.Match), obj.GetType());
        if (obj.team0 != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.team0, writer); }
        if (obj.team1 != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.team1, writer); }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.team0_score, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.team1_score, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Four fields assigned as they arrive.
    /// </summary>
    private static selrizo.Match Read(selrizo.Match obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Match(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.team0 = reader.ReadString(); break;
                case 2: obj.team1 = reader.ReadString(); break;
                case 3: obj.team0_score = reader.ReadInt32(); break;
                case 4: obj.team1_score = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Match(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// MatchType written as header 1 then the number.
    /// </summary>
    private static void Write(selrizo.MatchType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.MatchType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that MatchType does not define.
    /// </summary>
    private static selrizo.MatchType Read(selrizo.MatchType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.MatchType), v)) reader.ThrowEnumException(typeof(selrizo.MatchType), v); obj = (selrizo.MatchType)v; }
        return obj;
    }

    /// <summary>
    /// PackType as a one-field message.
    /// </summary>
    private static void Write(selrizo.PackType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.PackType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against PackType.
    /// </summary>
    private static selrizo.PackType Read(selrizo.PackType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.PackType), v)) reader.ThrowEnumException(typeof(selrizo.PackType), v); obj = (selrizo.PackType)v; }
        return obj;
    }

    /// <summary>
    /// name is left out when null. is_player and the six counters are always written.
    /// </summary>
    private static void Write(selrizo.Participant obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Participant)) ThrowUnexpectedSubtype(typeof(selrizo.Participant), obj.GetType());
        if (obj.name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.name, writer); }
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.is_player, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.score, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.wins, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.draws, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.loses, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.scored_goals, writer);
        ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.allowed_goals, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Eight plain fields. Championship reads each participant from null.
    /// </summary>
    private static selrizo.Participant Read(selrizo.Participant obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Participant(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.name = reader.ReadString(); break;
                case 2: obj.is_player = reader.ReadBoolean(); break;
                case 3: obj.score = reader.ReadInt32(); break;
                case 4: obj.wins = reader.ReadInt32(); break;
                case 5: obj.draws = reader.ReadInt32(); break;
                case 6: obj.loses = reader.ReadInt32(); break;
                case 7: obj.scored_goals = reader.ReadInt32(); break;
                case 8: obj.allowed_goals = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Participant(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both booster totals are always written as 64-bit varints.
    /// </summary>
    private static void Write(selrizo.PaymentBoostersChange obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.PaymentBoostersChange)) ThrowUnexpectedSubtype(typeof(selrizo.PaymentBoostersChange), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.profile_boosters, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.vip_boosters, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields read as they arrive.
    /// </summary>
    private static selrizo.PaymentBoostersChange Read(selrizo.PaymentBoostersChange obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.PaymentBoostersChange(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.profile_boosters = reader.ReadInt64(); break;
                case 2: obj.vip_boosters = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.PaymentBoostersChange(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// type is checked against PerkType and level is a plain int32; both are always written.
    /// </summary>
    private static void Write(selrizo.Perk obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Perk)) ThrowUnexpectedSubtype(typeof(selrizo.Perk), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.PerkType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// An unknown perk type throws before anything is assigned.
    /// </summary>
    private static selrizo.Perk Read(selrizo.Perk obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Perk(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.PerkType), v)) reader.ThrowEnumException(typeof(selrizo.PerkType), v); obj.type = (selrizo.PerkType)v; } break;
                case 2: obj.level = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Perk(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// PerkType as a one-field message. Perk carries it inline as its field 1.
    /// </summary>
    private static void Write(selrizo.PerkType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.PerkType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against PerkType.
    /// </summary>
    private static selrizo.PerkType Read(selrizo.PerkType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.PerkType), v)) reader.ThrowEnumException(typeof(selrizo.PerkType), v); obj = (selrizo.PerkType)v; }
        return obj;
    }

    /// <summary>
    /// Permissions as a one-field message. DetailedProfile's permissions field is a plain int and
    /// does not go through this enum.
    /// </summary>
    private static void Write(selrizo.Permissions obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.Permissions), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that Permissions does not define.
    /// </summary>
    private static selrizo.Permissions Read(selrizo.Permissions obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Permissions), v)) reader.ThrowEnumException(typeof(selrizo.Permissions), v); obj = (selrizo.Permissions)v; }
        return obj;
    }

    /// <summary>
    /// Platform written as header 1 then the number.
    /// </summary>
    private static void Write(selrizo.Platform obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.Platform), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against Platform.
    /// </summary>
    private static selrizo.Platform Read(selrizo.Platform obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Platform), v)) reader.ThrowEnumException(typeof(selrizo.Platform), v); obj = (selrizo.Platform)v; }
        return obj;
    }

    /// <summary>
    /// Position as a standalone value. The many Position fields in Kicker and the arrangement
    /// messages are written inline with the same check.
    /// </summary>
    private static void Write(selrizo.Position obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.Position), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and returns it once Position accepts it.
    /// </summary>
    private static selrizo.Position Read(selrizo.Position obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj = (selrizo.Position)v; }
        return obj;
    }

    /// <summary>
    /// Four optional nested members: two PublicProfile entries under fields 1 and 2 and two Account
    /// entries under 3 and 4.
    /// </summary>
    private static void Write(selrizo.Profile obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Profile)) ThrowUnexpectedSubtype(typeof(selrizo.Profile), obj.GetType());
        if (obj.primary_profile != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.primary_profile, writer); Write(obj.primary_profile, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.secondary_profile != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.secondary_profile, writer); Write(obj.secondary_profile, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.primary_account != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.primary_account, writer); Write(obj.primary_account, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.secondary_account != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.secondary_account, writer); Write(obj.secondary_account, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Each member is read into the existing instance, so a partial profile only updates what it
    /// carries.
    /// </summary>
    private static selrizo.Profile Read(selrizo.Profile obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Profile(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.PublicProfile val = Read(obj.primary_profile, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.primary_profile = val; } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.PublicProfile val = Read(obj.secondary_profile, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.secondary_profile = val; } break;
                case 3: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Account val = Read(obj.primary_account, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.primary_account = val; } break;
                case 4: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Account val = Read(obj.secondary_account, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.secondary_account = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Profile(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// alliance_id, role and wait_for_approval are always written. role is checked against
    /// AllianceRole.
    /// </summary>
    private static void Write(selrizo.ProfileAlliance obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ProfileAlliance)) ThrowUnexpectedSubtype(typeof(selrizo.ProfileAlliance), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.alliance_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), obj.role)) ProtoWriter.ThrowEnumException(writer, obj.role); ProtoWriter.WriteInt32((int)obj.role, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.wait_for_approval, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Three fields. An invalid role throws.
    /// </summary>
    private static selrizo.ProfileAlliance Read(selrizo.ProfileAlliance obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ProfileAlliance(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.alliance_id = reader.ReadInt64(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), v)) reader.ThrowEnumException(typeof(selrizo.AllianceRole), v); obj.role = (selrizo.AllianceRole)v; } break;
                case 3: obj.wait_for_approval = reader.ReadBoolean(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ProfileAlliance(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// profile_id is a 64-bit varint and role is checked against AllianceRole.
    /// </summary>
    private static void Write(selrizo.ProfileAllianceRole obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ProfileAllianceRole)) ThrowUnexpectedSubtype(typeof(selrizo.ProfileAllianceRole), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.profile_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), obj.role)) ProtoWriter.ThrowEnumException(writer, obj.role); ProtoWriter.WriteInt32((int)obj.role, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields read as they arrive.
    /// </summary>
    private static selrizo.ProfileAllianceRole Read(selrizo.ProfileAllianceRole obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ProfileAllianceRole(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.profile_id = reader.ReadInt64(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.AllianceRole), v)) reader.ThrowEnumException(typeof(selrizo.AllianceRole), v); obj.role = (selrizo.AllianceRole)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ProfileAllianceRole(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Five counters are always written. mulct_end is left out when it is -1, so a profile with no
    /// such value writes nothing for field 6.
    /// </summary>
    private static void Write(selrizo.ProfilePvPLeague obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ProfilePvPLeague)) ThrowUnexpectedSubtype(typeof(selrizo.ProfilePvPLeague), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.season_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.league_id, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.league_level, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.division_level, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.points, writer);
        if (obj.mulct_end != -1L) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.mulct_end, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A missing field 6 leaves mulct_end at the instance's starting value, which must be -1 for
    /// the round trip to hold.
    /// </summary>
    private static selrizo.ProfilePvPLeague Read(selrizo.ProfilePvPLeague obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ProfilePvPLeague(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.season_id = reader.ReadInt64(); break;
                case 2: obj.league_id = reader.ReadInt64(); break;
                case 3: obj.league_level = reader.ReadInt32(); break;
                case 4: obj.division_level = reader.ReadInt32(); break;
                case 5: obj.points = reader.ReadInt32(); break;
                case 6: obj.mulct_end = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ProfilePvPLeague(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// ProfileStatus as a one-field message.
    /// </summary>
    private static void Write(selrizo.ProfileStatus obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.ProfileStatus), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against ProfileStatus.
    /// </summary>
    private static selrizo.ProfileStatus Read(selrizo.ProfileStatus obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ProfileStatus), v)) reader.ThrowEnumException(typeof(selrizo.ProfileStatus), v); obj = (selrizo.ProfileStatus)v; }
        return obj;
    }

    /// <summary>
    /// Four optional nested promos under fields 1 to 4. Each is written only when non-null, so an
    /// empty notification carries only extension data.
    /// </summary>
    private static void Write(selrizo.PromoNotification obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.PromoNotification)) ThrowUnexpectedSubtype(typeof(selrizo.PromoNotification), obj.GetType());
        if (obj.double_boosters != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.double_boosters, writer); Write(obj.double_boosters, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.euro != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.euro, writer); Write(obj.euro, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.three_kickers != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.three_kickers, writer); Write(obj.three_kickers, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.mini_pack != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.mini_pack, writer); Write(obj.mini_pack, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Both ids and counts are plain int32 varints, always written.
    /// </summary>
    private static void Write(selrizo.pvp.WaitingPvPTournament obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.pvp.WaitingPvPTournament)) ThrowUnexpectedSubtype(typeof(selrizo.pvp.WaitingPvPTournament), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.participants_cnt, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields. WaitingPvPTournaments reads each entry from null.
    /// </summary>
    private static selrizo.pvp.WaitingPvPTournament Read(selrizo.pvp.WaitingPvPTournament obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.pvp.WaitingPvPTournament(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.id = reader.ReadInt32(); break;
                case 2: obj.participants_cnt = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.pvp.WaitingPvPTournament(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// One repeated nested field of WaitingPvPTournament entries.
    /// </summary>
    private static void Write(selrizo.pvp.WaitingPvPTournaments obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.pvp.WaitingPvPTournaments)) ThrowUnexpectedSubtype(typeof(selrizo.pvp.WaitingPvPTournaments), obj.GetType());
        foreach (selrizo.pvp.WaitingPvPTournament item in obj.tournaments) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Entries are appended to tournaments one run at a time.
    /// </summary>
    private static selrizo.pvp.WaitingPvPTournaments Read(selrizo.pvp.WaitingPvPTournaments obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.pvp.WaitingPvPTournaments(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.pvp.WaitingPvPTournament val = Read((selrizo.pvp.WaitingPvPTournament)null, reader); ProtoReader.EndSubItem(token, reader); obj.tournaments.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.pvp.WaitingPvPTournaments(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// tournament_id and points are always written. stage is checked against Stage.
    /// </summary>
    private static void Write(selrizo.PvPTournamentNotification obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.PvPTournamentNotification)) ThrowUnexpectedSubtype(typeof(selrizo.PvPTournamentNotification), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.tournament_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.points, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Stage), obj.stage)) ProtoWriter.ThrowEnumException(writer, obj.stage); ProtoWriter.WriteInt32((int)obj.stage, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Three fields. An unknown stage throws.
    /// </summary>
    private static selrizo.PvPTournamentNotification Read(selrizo.PvPTournamentNotification obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.PvPTournamentNotification(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.tournament_id = reader.ReadInt32(); break;
                case 2: obj.points = reader.ReadInt32(); break;
                case 3: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Stage), v)) reader.ThrowEnumException(typeof(selrizo.Stage), v); obj.stage = (selrizo.Stage)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.PvPTournamentNotification(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// The two lists repeat under fields 1 and 2. tournament_id is left out at -1 and otherwise
    /// zig-zag encoded, so 3 becomes 6. state is left out at 0, and mulct_end is left out at -1 and
    /// otherwise zig-zag encoded.
    /// </summary>
    private static void Write(selrizo.PvPTournaments obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.PvPTournaments)) ThrowUnexpectedSubtype(typeof(selrizo.PvPTournaments), obj.GetType());
        foreach (selrizo.WonTournament item in obj.won_tournaments) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        foreach (selrizo.Cooldown item in obj.cooldowns) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.tournament_id != -1) { ProtoWriter.WriteFieldHeader(3, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.tournament_id, writer); }
        if (obj.state != 0) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.PvPTournaments.PvPTournamentState), obj.state)) ProtoWriter.ThrowEnumException(writer, obj.state); ProtoWriter.WriteInt32((int)obj.state, writer); }
        if (obj.mulct_end != -1L) { ProtoWriter.WriteFieldHeader(5, WireType.SignedVariant, writer); ProtoWriter.WriteInt64(obj.mulct_end, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// The hints on fields 3 and 5 match the zig-zag encoding. Values left out on write keep the
    /// instance's starting values.
    /// </summary>
    private static selrizo.PvPTournaments Read(selrizo.PvPTournaments obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.PvPTournaments(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.WonTournament val = Read((selrizo.WonTournament)null, reader); ProtoReader.EndSubItem(token, reader); obj.won_tournaments.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Cooldown val = Read((selrizo.Cooldown)null, reader); ProtoReader.EndSubItem(token, reader); obj.cooldowns.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 3: reader.Hint(WireType.SignedVariant); obj.tournament_id = reader.ReadInt32(); break;
                case 4: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.PvPTournaments.PvPTournamentState), v)) reader.ThrowEnumException(typeof(selrizo.PvPTournaments.PvPTournamentState), v); obj.state = (selrizo.PvPTournaments.PvPTournamentState)v; } break;
                case 5: reader.Hint(WireType.SignedVariant); obj.mulct_end = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.PvPTournaments(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// PvPTournamentState as a one-field message. PvPTournaments writes it inline and only when
    /// nonzero.
    /// </summary>
    private static void Write(selrizo.PvPTournaments.PvPTournamentState obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.PvPTournaments.PvPTournamentState), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against PvPTournamentState.
    /// </summary>
    private static selrizo.PvPTournaments.PvPTournamentState Read(selrizo.PvPTournaments.PvPTournamentState obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.PvPTournaments.PvPTournamentState), v)) reader.ThrowEnumException(typeof(selrizo.PvPTournaments.PvPTournamentState), v); obj = (selrizo.PvPTournaments.PvPTournamentState)v; }
        return obj;
    }

    /// <summary>
    /// All seven scalar fields are always written, type checked against QuestType. reward is nested
    /// when present.
    /// </summary>
    private static void Write(selrizo.Quest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Quest)) ThrowUnexpectedSubtype(typeof(selrizo.Quest), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.QuestType), obj.type)) ProtoWriter.ThrowEnumException(writer, obj.type); ProtoWriter.WriteInt32((int)obj.type, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.complete, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.show, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.current_progress, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.total_progress, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.description_param, writer);
        if (obj.reward != null) { ProtoWriter.WriteFieldHeader(8, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.reward, writer); Write(obj.reward, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// reward is read into any existing member. The other fields are assigned directly.
    /// </summary>
    private static selrizo.Quest Read(selrizo.Quest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Quest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.QuestType), v)) reader.ThrowEnumException(typeof(selrizo.QuestType), v); obj.type = (selrizo.QuestType)v; } break;
                case 3: obj.complete = reader.ReadBoolean(); break;
                case 4: obj.show = reader.ReadBoolean(); break;
                case 5: obj.current_progress = reader.ReadInt64(); break;
                case 6: obj.total_progress = reader.ReadInt64(); break;
                case 7: obj.description_param = reader.ReadInt64(); break;
                case 8: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Reward val = Read(obj.reward, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.reward = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Quest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// update_time, paid and dailyPaid are always written, then each quest as its own field-4
    /// sub-item.
    /// </summary>
    private static void Write(selrizo.Quests obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Quests)) ThrowUnexpectedSubtype(typeof(selrizo.Quests), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.update_time, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.paid, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.dailyPaid, writer);
        foreach (selrizo.Quest item in obj.quests) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Quests are appended, so reading into an existing Quests adds to its list.
    /// </summary>
    private static selrizo.Quests Read(selrizo.Quests obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Quests(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.update_time = reader.ReadInt64(); break;
                case 2: obj.paid = reader.ReadInt32(); break;
                case 3: obj.dailyPaid = reader.ReadInt32(); break;
                case 4: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Quest val = Read((selrizo.Quest)null, reader); ProtoReader.EndSubItem(token, reader); obj.quests.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Quests(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// QuestType as a one-field message. Quest writes it inline as field 2.
    /// </summary>
    private static void Write(selrizo.QuestType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.QuestType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that QuestType does not define.
    /// </summary>
    private static selrizo.QuestType Read(selrizo.QuestType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.QuestType), v)) reader.ThrowEnumException(typeof(selrizo.QuestType), v); obj = (selrizo.QuestType)v; }
        return obj;
    }

    /// <summary>
    /// RejectedReason written as header 1 then the number.
    /// </summary>
    private static void Write(selrizo.RejectedReason obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.RejectedReason), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against RejectedReason.
    /// </summary>
    private static selrizo.RejectedReason Read(selrizo.RejectedReason obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.RejectedReason), v)) reader.ThrowEnumException(typeof(selrizo.RejectedReason), v); obj = (selrizo.RejectedReason)v; }
        return obj;
    }

    /// <summary>
    /// ReplyToJoin as a one-field message. The two join messages carry it inline.
    /// </summary>
    private static void Write(selrizo.ReplyToJoin obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.ReplyToJoin), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and returns it once ReplyToJoin accepts it.
    /// </summary>
    private static selrizo.ReplyToJoin Read(selrizo.ReplyToJoin obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ReplyToJoin), v)) reader.ThrowEnumException(typeof(selrizo.ReplyToJoin), v); obj = (selrizo.ReplyToJoin)v; }
        return obj;
    }

    /// <summary>
    /// selrizo.RequestErrorCode is a separate enum from common.RequestErrorCode and has its own
    /// key.
    /// </summary>
    private static void Write(selrizo.RequestErrorCode obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.RequestErrorCode), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against selrizo.RequestErrorCode.
    /// </summary>
    private static selrizo.RequestErrorCode Read(selrizo.RequestErrorCode obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.RequestErrorCode), v)) reader.ThrowEnumException(typeof(selrizo.RequestErrorCode), v); obj = (selrizo.RequestErrorCode)v; }
        return obj;
    }

    /// <summary>
    /// ResourceType as a one-field message. Several requests and responses carry it inline.
    /// </summary>
    private static void Write(selrizo.ResourceType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.ResourceType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that ResourceType does not define.
    /// </summary>
    private static selrizo.ResourceType Read(selrizo.ResourceType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ResourceType), v)) reader.ThrowEnumException(typeof(selrizo.ResourceType), v); obj = (selrizo.ResourceType)v; }
        return obj;
    }

    /// <summary>
    /// receipt_id is left out when null. pack_id is always written as a 64-bit varint.
    /// </summary>
    private static void Write(selrizo.RestorePayment obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.RestorePayment)) ThrowUnexpectedSubtype(typeof(selrizo.RestorePayment), obj.GetType());
        if (obj.receipt_id != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.receipt_id, writer); }
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.pack_id, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields read as they arrive.
    /// </summary>
    private static selrizo.RestorePayment Read(selrizo.RestorePayment obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.RestorePayment(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.receipt_id = reader.ReadString(); break;
                case 2: obj.pack_id = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.RestorePayment(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Seven optional Int64ValueAndDelta members under fields 1 to 7. Only the non-null ones are
    /// written.
    /// </summary>
    private static void Write(selrizo.Reward obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Reward)) ThrowUnexpectedSubtype(typeof(selrizo.Reward), obj.GetType());
        if (obj.money != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.money, writer); Write(obj.money, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.xp != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.xp, writer); Write(obj.xp, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.boosters != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.boosters, writer); Write(obj.boosters, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.points != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.points, writer); Write(obj.points, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.manager_xp != null) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.manager_xp, writer); Write(obj.manager_xp, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.vip_boosters != null) { ProtoWriter.WriteFieldHeader(6, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.vip_boosters, writer); Write(obj.vip_boosters, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.union_points != null) { ProtoWriter.WriteFieldHeader(7, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.union_points, writer); Write(obj.union_points, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Each member is read into the existing instance, so a reward update keeps the parts that were
    /// not sent.
    /// </summary>
    private static selrizo.Reward Read(selrizo.Reward obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Reward(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.money, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.money = val; } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.xp, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.xp = val; } break;
                case 3: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.boosters, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.boosters = val; } break;
                case 4: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.points, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.points = val; } break;
                case 5: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.manager_xp, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.manager_xp = val; } break;
                case 6: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.vip_boosters, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.vip_boosters = val; } break;
                case 7: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.union_points, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.union_points = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Reward(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Role as a one-field message. AssignRoleRequest writes it inline.
    /// </summary>
    private static void Write(selrizo.Role obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.Role), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against Role.
    /// </summary>
    private static selrizo.Role Read(selrizo.Role obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Role), v)) reader.ThrowEnumException(typeof(selrizo.Role), v); obj = (selrizo.Role)v; }
        return obj;
    }

    /// <summary>
    /// One repeated nested field: one KickerArrangement sub-item per entry.
    /// </summary>
    private static void Write(selrizo.SaveArrangementRequest obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.SaveArrangementRequest)) ThrowUnexpectedSubtype(typeof(selrizo.SaveArrangementRequest), obj.GetType());
        foreach (selrizo.KickerArrangement item in obj.arrangement) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Entries are appended, each read from null.
    /// </summary>
    private static selrizo.SaveArrangementRequest Read(selrizo.SaveArrangementRequest obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.SaveArrangementRequest(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.KickerArrangement val = Read((selrizo.KickerArrangement)null, reader); ProtoReader.EndSubItem(token, reader); obj.arrangement.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.SaveArrangementRequest(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// kicker_id is always written. money is nested when present.
    /// </summary>
    private static void Write(selrizo.SellKickerResponse obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.SellKickerResponse)) ThrowUnexpectedSubtype(typeof(selrizo.SellKickerResponse), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        if (obj.money != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.money, writer); Write(obj.money, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// money is read into any existing member.
    /// </summary>
    private static selrizo.SellKickerResponse Read(selrizo.SellKickerResponse obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.SellKickerResponse(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.kicker_id = reader.ReadInt32(); break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.money, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.money = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.SellKickerResponse(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// One 64-bit id, always written.
    /// </summary>
    private static void Write(selrizo.ShortProfile obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.ShortProfile)) ThrowUnexpectedSubtype(typeof(selrizo.ShortProfile), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.profile_id, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Field 1 sets profile_id. Other fields go to extension data.
    /// </summary>
    private static selrizo.ShortProfile Read(selrizo.ShortProfile obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.ShortProfile(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.profile_id = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.ShortProfile(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Fields 1 to 8 are left out when zero. athleticism, field 9, is always written.
    /// </summary>
    private static void Write(selrizo.Skill obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Skill)) ThrowUnexpectedSubtype(typeof(selrizo.Skill), obj.GetType());
        if (obj.one_on_one != 0) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.one_on_one, writer); }
        if (obj.reaction != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.reaction, writer); }
        if (obj.gk_technical != 0) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.gk_technical, writer); }
        if (obj.positioning != 0) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.positioning, writer); }
        if (obj.shooting != 0) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.shooting, writer); }
        if (obj.passing != 0) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.passing, writer); }
        if (obj.dribbling != 0) { ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.dribbling, writer); }
        if (obj.tackling != 0) { ProtoWriter.WriteFieldHeader(8, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.tackling, writer); }
        ProtoWriter.WriteFieldHeader(9, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.athleticism, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Omitted skills keep the instance's starting values, which matters when a Skill is filled in
    /// place through Kicker or UpdateKicker.
    /// </summary>
    private static selrizo.Skill Read(selrizo.Skill obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Skill(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.one_on_one = reader.ReadInt32(); break;
                case 2: obj.reaction = reader.ReadInt32(); break;
                case 3: obj.gk_technical = reader.ReadInt32(); break;
                case 4: obj.positioning = reader.ReadInt32(); break;
                case 5: obj.shooting = reader.ReadInt32(); break;
                case 6: obj.passing = reader.ReadInt32(); break;
                case 7: obj.dribbling = reader.ReadInt32(); break;
                case 8: obj.tackling = reader.ReadInt32(); break;
                case 9: obj.athleticism = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Skill(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// name is left out when null. level is always written.
    /// </summary>
    private static void Write(selrizo.Specialist obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Specialist)) ThrowUnexpectedSubtype(typeof(selrizo.Specialist), obj.GetType());
        if (obj.name != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.name, writer); }
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.level, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields read as they arrive.
    /// </summary>
    private static selrizo.Specialist Read(selrizo.Specialist obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Specialist(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.name = reader.ReadString(); break;
                case 2: obj.level = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Specialist(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// SpecialistType as a one-field message. HealInjuryRequest writes it inline.
    /// </summary>
    private static void Write(selrizo.SpecialistType obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.SpecialistType), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against SpecialistType.
    /// </summary>
    private static selrizo.SpecialistType Read(selrizo.SpecialistType obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.SpecialistType), v)) reader.ThrowEnumException(typeof(selrizo.SpecialistType), v); obj = (selrizo.SpecialistType)v; }
        return obj;
    }

    /// <summary>
    /// Stage as a one-field message. PvPTournamentNotification writes it inline.
    /// </summary>
    private static void Write(selrizo.Stage obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.Stage), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and rejects any that Stage does not define.
    /// </summary>
    private static selrizo.Stage Read(selrizo.Stage obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Stage), v)) reader.ThrowEnumException(typeof(selrizo.Stage), v); obj = (selrizo.Stage)v; }
        return obj;
    }

    /// <summary>
    /// Three int32 settings, always written and never range-checked.
    /// </summary>
    private static void Write(selrizo.Strategy obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Strategy)) ThrowUnexpectedSubtype(typeof(selrizo.Strategy), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.general_tactic, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.attack_style, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.tackling_style, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Three fields read as they arrive.
    /// </summary>
    private static selrizo.Strategy Read(selrizo.Strategy obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Strategy(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.general_tactic = reader.ReadInt32(); break;
                case 2: obj.attack_style = reader.ReadInt32(); break;
                case 3: obj.tackling_style = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Strategy(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// id is a 32-bit varint and end_date a 64-bit one, both always written.
    /// </summary>
    private static void Write(selrizo.Subscription obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Subscription)) ThrowUnexpectedSubtype(typeof(selrizo.Subscription), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.end_date, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Two fields. DetailedProfile reads each subscription from null.
    /// </summary>
    private static selrizo.Subscription Read(selrizo.Subscription obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Subscription(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.id = reader.ReadInt32(); break;
                case 2: obj.end_date = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Subscription(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Three repeated int lists, each entry a separate unpacked varint under fields 1, 2 and 3.
    /// Empty lists write nothing.
    /// </summary>
    private static void Write(selrizo.TeamRoles obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.TeamRoles)) ThrowUnexpectedSubtype(typeof(selrizo.TeamRoles), obj.GetType());
        foreach (System.Int32 item in obj.free_kick_kicker_ids) { ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
        foreach (System.Int32 item in obj.corner_kicker_ids) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
        foreach (System.Int32 item in obj.penalty_kicker_ids) { ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(item, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Each list is appended to one consecutive run at a time.
    /// </summary>
    private static selrizo.TeamRoles Read(selrizo.TeamRoles obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.TeamRoles(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { obj.free_kick_kicker_ids.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 2: { int fieldNumber = reader.FieldNumber; do { obj.corner_kicker_ids.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 3: { int fieldNumber = reader.FieldNumber; do { obj.penalty_kicker_ids.Add(reader.ReadInt32()); } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.TeamRoles(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// tour_number is always written, then each match as a field-2 sub-item.
    /// </summary>
    private static void Write(selrizo.Tour obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Tour)) ThrowUnexpectedSubtype(typeof(selrizo.Tour), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.tour_number, writer);
        foreach (selrizo.Match item in obj.match) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Matches are appended, each read from null.
    /// </summary>
    private static selrizo.Tour Read(selrizo.Tour obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Tour(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.tour_number = reader.ReadInt32(); break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Match val = Read((selrizo.Match)null, reader); ProtoReader.EndSubItem(token, reader); obj.match.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Tour(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// finished, country and stage are always written. zone is left out when null, and history
    /// repeats under field 5.
    /// </summary>
    private static void Write(selrizo.Tournament obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Tournament)) ThrowUnexpectedSubtype(typeof(selrizo.Tournament), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteBoolean(obj.finished, writer);
        if (obj.zone != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.zone, writer); }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.stage, writer);
        foreach (selrizo.TournamentHistory item in obj.history) { ProtoWriter.WriteFieldHeader(5, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// history is appended to, so reading into a reused Tournament keeps the old entries.
    /// </summary>
    private static selrizo.Tournament Read(selrizo.Tournament obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Tournament(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.finished = reader.ReadBoolean(); break;
                case 2: obj.zone = reader.ReadString(); break;
                case 3: obj.country = reader.ReadInt32(); break;
                case 4: obj.stage = reader.ReadInt32(); break;
                case 5: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.TournamentHistory val = Read((selrizo.TournamentHistory)null, reader); ProtoReader.EndSubItem(token, reader); obj.history.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Tournament(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// stage is always written, then each WTMatch as a field-2 sub-item.
    /// </summary>
    private static void Write(selrizo.TournamentHistory obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.TournamentHistory)) ThrowUnexpectedSubtype(typeof(selrizo.TournamentHistory), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.stage, writer);
        foreach (selrizo.WTMatch item in obj.match) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Matches are appended, each read from null.
    /// </summary>
    private static selrizo.TournamentHistory Read(selrizo.TournamentHistory obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.TournamentHistory(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.stage = reader.ReadInt32(); break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.WTMatch val = Read((selrizo.WTMatch)null, reader); ProtoReader.EndSubItem(token, reader); obj.match.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.TournamentHistory(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// TrainingError as a one-field message.
    /// </summary>
    private static void Write(selrizo.TrainingError obj, ProtoWriter writer)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
        if (!Enum.IsDefined(typeof(selrizo.TrainingError), obj)) ProtoWriter.ThrowEnumException(writer, obj); ProtoWriter.WriteInt32((int)obj, writer);
    }

    /// <summary>
    /// Reads one number and checks it against TrainingError.
    /// </summary>
    private static selrizo.TrainingError Read(selrizo.TrainingError obj, ProtoReader reader)
    {
        { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.TrainingError), v)) reader.ThrowEnumException(typeof(selrizo.TrainingError), v); obj = (selrizo.TrainingError)v; }
        return obj;
    }

    /// <summary>
    /// The kickers repeat under field 1. transfer_meta is nested under field 2 when present.
    /// </summary>
    private static void Write(selrizo.Transfer obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Transfer)) ThrowUnexpectedSubtype(typeof(selrizo.Transfer), obj.GetType());
        foreach (selrizo.TransferKicker item in obj.kickers) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.transfer_meta != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.transfer_meta, writer); Write(obj.transfer_meta, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// kickers are appended and transfer_meta is read into the existing member.
    /// </summary>
    private static selrizo.Transfer Read(selrizo.Transfer obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Transfer(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.TransferKicker val = Read((selrizo.TransferKicker)null, reader); ProtoReader.EndSubItem(token, reader); obj.kickers.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.TransferMeta val = Read(obj.transfer_meta, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.transfer_meta = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Transfer(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// id and price are always written, and kicker is nested when present. price_type is left out
    /// when it equals ResourceType value 1.
    /// </summary>
    private static void Write(selrizo.TransferKicker obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.TransferKicker)) ThrowUnexpectedSubtype(typeof(selrizo.TransferKicker), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        if (obj.kicker != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.kicker, writer); Write(obj.kicker, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.price, writer);
        if (obj.price_type != (selrizo.ResourceType)1) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ResourceType), obj.price_type)) ProtoWriter.ThrowEnumException(writer, obj.price_type); ProtoWriter.WriteInt32((int)obj.price_type, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// A missing field 4 leaves price_type at the instance's starting value, which must match value
    /// 1 for the round trip to hold.
    /// </summary>
    private static selrizo.TransferKicker Read(selrizo.TransferKicker obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.TransferKicker(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.id = reader.ReadInt32(); break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Kicker val = Read(obj.kicker, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.kicker = val; } break;
                case 3: obj.price = reader.ReadInt64(); break;
                case 4: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ResourceType), v)) reader.ThrowEnumException(typeof(selrizo.ResourceType), v); obj.price_type = (selrizo.ResourceType)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.TransferKicker(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Three counters are always written: two 64-bit times and a 32-bit quantity.
    /// </summary>
    private static void Write(selrizo.TransferMeta obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.TransferMeta)) ThrowUnexpectedSubtype(typeof(selrizo.TransferMeta), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.update_time, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.daily_time, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.quantity, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Three fields read as they arrive.
    /// </summary>
    private static selrizo.TransferMeta Read(selrizo.TransferMeta obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.TransferMeta(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.update_time = reader.ReadInt64(); break;
                case 2: obj.daily_time = reader.ReadInt64(); break;
                case 3: obj.quantity = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.TransferMeta(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// type and the three colours are plain int32 values, all written even when zero.
    /// </summary>
    private static void Write(selrizo.Tshirt obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Tshirt)) ThrowUnexpectedSubtype(typeof(selrizo.Tshirt), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.type, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.primary_color, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.secondary_color, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.ternary_color, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Four fields. Chat messages, events and profiles each nest a Tshirt.
    /// </summary>
    private static selrizo.Tshirt Read(selrizo.Tshirt obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Tshirt(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.type = reader.ReadInt32(); break;
                case 2: obj.primary_color = reader.ReadInt32(); break;
                case 3: obj.secondary_color = reader.ReadInt32(); break;
                case 4: obj.ternary_color = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Tshirt(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// display_name and language are left out when null or without characters, country_id when
    /// zero, and t_shirt when null, so an update carries only the fields being changed.
    /// </summary>
    private static void Write(selrizo.UpdateCommonInfo obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.UpdateCommonInfo)) ThrowUnexpectedSubtype(typeof(selrizo.UpdateCommonInfo), obj.GetType());
        if (obj.display_name != null && obj.display_name != "") { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.display_name, writer); }
        if (obj.country_id != 0) { ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.country_id, writer); }
        if (obj.language != null && obj.language != "") { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); ProtoWriter.WriteString(obj.language, writer); }
        if (obj.t_shirt != null) { ProtoWriter.WriteFieldHeader(4, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.t_shirt, writer); Write(obj.t_shirt, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Fields not sent keep the instance's starting values.
    /// </summary>
    private static selrizo.UpdateCommonInfo Read(selrizo.UpdateCommonInfo obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.UpdateCommonInfo(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.display_name = reader.ReadString(); break;
                case 2: obj.country_id = reader.ReadInt32(); break;
                case 3: obj.language = reader.ReadString(); break;
                case 4: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Tshirt val = Read(obj.t_shirt, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.t_shirt = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.UpdateCommonInfo(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// kicker_id is always written. skill is nested when present.
    /// </summary>
    private static void Write(selrizo.UpdateKicker obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.UpdateKicker)) ThrowUnexpectedSubtype(typeof(selrizo.UpdateKicker), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        if (obj.skill != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.skill, writer); Write(obj.skill, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// skill is read into the existing member when there is one.
    /// </summary>
    private static selrizo.UpdateKicker Read(selrizo.UpdateKicker obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.UpdateKicker(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.kicker_id = reader.ReadInt32(); break;
                case 2: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Skill val = Read(obj.skill, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.skill = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.UpdateKicker(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// One repeated nested field of UpdatedKicker entries.
    /// </summary>
    private static void Write(selrizo.UpdateKickers obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.UpdateKickers)) ThrowUnexpectedSubtype(typeof(selrizo.UpdateKickers), obj.GetType());
        foreach (selrizo.UpdateKickers.UpdatedKicker item in obj.kickers) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Entries are appended, each read from null.
    /// </summary>
    private static selrizo.UpdateKickers Read(selrizo.UpdateKickers obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.UpdateKickers(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.UpdateKickers.UpdatedKicker val = Read((selrizo.UpdateKickers.UpdatedKicker)null, reader); ProtoReader.EndSubItem(token, reader); obj.kickers.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.UpdateKickers(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// stamina is Fixed32, four value bytes. injury and the two positions are checked against their
    /// enums before writing.
    /// </summary>
    private static void Write(selrizo.UpdateKickers.UpdatedKicker obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.UpdateKickers.UpdatedKicker)) ThrowUnexpectedSubtype(typeof(selrizo.UpdateKickers.UpdatedKicker), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.kicker_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Fixed32, writer); ProtoWriter.WriteSingle(obj.stamina, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.reds, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.disqual, writer);
        ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.InjuryType), obj.injury)) ProtoWriter.ThrowEnumException(writer, obj.injury); ProtoWriter.WriteInt32((int)obj.injury, writer);
        ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.position)) ProtoWriter.ThrowEnumException(writer, obj.position); ProtoWriter.WriteInt32((int)obj.position, writer);
        ProtoWriter.WriteFieldHeader(7, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.Position), obj.current_position)) ProtoWriter.ThrowEnumException(writer, obj.current_position); ProtoWriter.WriteInt32((int)obj.current_position, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// stamina is read with ReadSingle, and the three enum fields throw on unlisted numbers.
    /// </summary>
    private static selrizo.UpdateKickers.UpdatedKicker Read(selrizo.UpdateKickers.UpdatedKicker obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.UpdateKickers.UpdatedKicker(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.kicker_id = reader.ReadInt32(); break;
                case 2: obj.stamina = reader.ReadSingle(); break;
                case 3: obj.reds = reader.ReadInt32(); break;
                case 4: obj.disqual = reader.ReadInt32(); break;
                case 5: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.InjuryType), v)) reader.ThrowEnumException(typeof(selrizo.InjuryType), v); obj.injury = (selrizo.InjuryType)v; } break;
                case 6: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.position = (selrizo.Position)v; } break;
                case 7: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.Position), v)) reader.ThrowEnumException(typeof(selrizo.Position), v); obj.current_position = (selrizo.Position)v; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.UpdateKickers.UpdatedKicker(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// All three values are always written. initiator_id is a 64-bit varint.
    /// </summary>
    private static void Write(selrizo.UpdateRating obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.UpdateRating)) ThrowUnexpectedSubtype(typeof(selrizo.UpdateRating), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.alliance_rating, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.initiator_id, writer);
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.initiator_rating, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Three fields read as they arrive.
    /// </summary>
    private static selrizo.UpdateRating Read(selrizo.UpdateRating obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.UpdateRating(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.alliance_rating = reader.ReadInt32(); break;
                case 2: obj.initiator_id = reader.ReadInt64(); break;
                case 3: obj.initiator_rating = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.UpdateRating(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// building_id and resource_type are always written. resource is nested when present.
    /// </summary>
    private static void Write(selrizo.WithdrawBuildingResource obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.WithdrawBuildingResource)) ThrowUnexpectedSubtype(typeof(selrizo.WithdrawBuildingResource), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.building_id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer); if (!Enum.IsDefined(typeof(selrizo.ResourceType), obj.resource_type)) ProtoWriter.ThrowEnumException(writer, obj.resource_type); ProtoWriter.WriteInt32((int)obj.resource_type, writer);
        if (obj.resource != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.resource, writer); Write(obj.resource, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// resource_type is validated, and resource is read into any existing member.
    /// </summary>
    private static selrizo.WithdrawBuildingResource Read(selrizo.WithdrawBuildingResource obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.WithdrawBuildingResource(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.building_id = reader.ReadInt32(); break;
                case 2: { int v = reader.ReadInt32(); if (!Enum.IsDefined(typeof(selrizo.ResourceType), v)) reader.ThrowEnumException(typeof(selrizo.ResourceType), v); obj.resource_type = (selrizo.ResourceType)v; } break;
                case 3: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Int64ValueAndDelta val = Read(obj.resource, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.resource = val; } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.WithdrawBuildingResource(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// id and cnt are both zig-zag encoded, so -1 takes one byte and 2 is sent as 4.
    /// </summary>
    private static void Write(selrizo.WonTournament obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.WonTournament)) ThrowUnexpectedSubtype(typeof(selrizo.WonTournament), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.id, writer);
        ProtoWriter.WriteFieldHeader(2, WireType.SignedVariant, writer); ProtoWriter.WriteInt32(obj.cnt, writer);
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Both fields need the SignedVariant hint to decode correctly.
    /// </summary>
    private static selrizo.WonTournament Read(selrizo.WonTournament obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.WonTournament(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: reader.Hint(WireType.SignedVariant); obj.id = reader.ReadInt32(); break;
                case 2: reader.Hint(WireType.SignedVariant); obj.cnt = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.WonTournament(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// win_tournaments is always written and zones repeat under field 2. tournament is nested when
    /// present, and the two times are left out when zero.
    /// </summary>
    private static void Write(selrizo.WorldTour obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.WorldTour)) ThrowUnexpectedSubtype(typeof(selrizo.WorldTour), obj.GetType());
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.win_tournaments, writer);
        foreach (selrizo.Zone item in obj.zones) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.tournament != null) { ProtoWriter.WriteFieldHeader(3, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(obj.tournament, writer); Write(obj.tournament, writer); ProtoWriter.EndSubItem(token, writer); } }
        if (obj.last_match_time != 0L) { ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.last_match_time, writer); }
        if (obj.last_builder_time != 0L) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt64(obj.last_builder_time, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// zones are appended, and tournament is read into the existing member.
    /// </summary>
    private static selrizo.WorldTour Read(selrizo.WorldTour obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.WorldTour(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.win_tournaments = reader.ReadInt32(); break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Zone val = Read((selrizo.Zone)null, reader); ProtoReader.EndSubItem(token, reader); obj.zones.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                case 3: { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.Tournament val = Read(obj.tournament, reader); ProtoReader.EndSubItem(token, reader); if (val != null) obj.tournament = val; } break;
                case 4: obj.last_match_time = reader.ReadInt64(); break;
                case 5: obj.last_builder_time = reader.ReadInt64(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.WorldTour(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// Both team names are left out when null and both scores are always written. penalty0 and
    /// penalty1 are left out when they are -1.
    /// </summary>
    private static void Write(selrizo.WTMatch obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.WTMatch)) ThrowUnexpectedSubtype(typeof(selrizo.WTMatch), obj.GetType());
        if (obj.team0 != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.team0, writer); }
        if (obj.team1 != null) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); ProtoWriter.WriteString(obj.team1, writer); }
        ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.score0, writer);
        ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.score1, writer);
        if (obj.penalty0 != -1) { ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.penalty0, writer); }
        if (obj.penalty1 != -1) { ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer); ProtoWriter.WriteInt32(obj.penalty1, writer); }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// Missing penalty fields keep the instance's starting values, so -1 comes back only if new
    /// instances start at -1.
    /// </summary>
    private static selrizo.WTMatch Read(selrizo.WTMatch obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.WTMatch(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.team0 = reader.ReadString(); break;
                case 2: obj.team1 = reader.ReadString(); break;
                case 3: obj.score0 = reader.ReadInt32(); break;
                case 4: obj.score1 = reader.ReadInt32(); break;
                case 5: obj.penalty0 = reader.ReadInt32(); break;
                case 6: obj.penalty1 = reader.ReadInt32(); break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.WTMatch(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }

    /// <summary>
    /// zone is left out when null, then each CountryProgress is written as a field-2 sub-item.
    /// </summary>
    private static void Write(selrizo.Zone obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(selrizo.Zone)) ThrowUnexpectedSubtype(typeof(selrizo.Zone), obj.GetType());
        if (obj.zone != null) { ProtoWriter.WriteFieldHeader(1, WireType.String, writer); ProtoWriter.WriteString(obj.zone, writer); }
        foreach (selrizo.CountryProgress item in obj.country_progress) { ProtoWriter.WriteFieldHeader(2, WireType.String, writer); { SubItemToken token = ProtoWriter.StartSubItem(item, writer); Write(item, writer); ProtoWriter.EndSubItem(token, writer); } }
        ProtoWriter.AppendExtensionData(obj, writer);
    }

    /// <summary>
    /// country_progress is appended to, one run of field-2 entries at a time.
    /// </summary>
    private static selrizo.Zone Read(selrizo.Zone obj, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (obj == null) { obj = new selrizo.Zone(); ProtoReader.NoteObject(obj, reader); }
            switch (field)
            {
                case 1: obj.zone = reader.ReadString(); break;
                case 2: { int fieldNumber = reader.FieldNumber; do { { SubItemToken token = ProtoReader.StartSubItem(reader); selrizo.CountryProgress val = Read((selrizo.CountryProgress)null, reader); ProtoReader.EndSubItem(token, reader); obj.country_progress.Add(val); } } while (reader.TryReadFieldHeader(fieldNumber)); } break;
                default: reader.AppendExtensionData(obj); break;
            }
        }
        if (obj == null) { obj = new selrizo.Zone(); ProtoReader.NoteObject(obj, reader); }
        return obj;
    }
}
