/*
 * Builds the client's outgoing server payloads from local game state. Each public builder creates
 * a new SFSObject, fills one protobuf message, and hands both to the inherited PackDataAsBytes,
 * which stores the serialized bytes under key "b". Shared converters (KickerFromState,
 * UpdateKickerFromState, BuildingFromState, GetTshirt, GetEmblem, GetTeamRoles, GetTimeResult) are
 * reused by the larger builders. GetDetailedProfile, GetMatchRequest and GetTimeInfo read the
 * global Singleton<Globals> state. GetTimeInfo and GetFinishResult also read the last PvP pairing
 * from MatchRecordController and the running scores from DataController, so they need a match to
 * have been recorded first.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using Library11x11;
using Mobile11x11;
using Selravex;
using Viewer;


/// <summary>
/// Adds only message builders to SFSProtocol; all wire packing still goes through the base class's
/// PackDataAsBytes and its "b" key.
/// </summary>
public class SFSllxllProtocol : SFSProtocol
{
    public SFSllxllProtocol()
        : base()
    {
    }

    /// <summary>
    /// Wraps a BuildRequest for one building. With the default positionIndex of -1, position_index
    /// is never assigned and keeps the message's default value.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetBuildRequest(int blId, selrizo.BuildType type, int positionIndex = -1)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.BuildRequest prt = new selrizo.BuildRequest();
        prt.building_id = blId;
        prt.type = type;
        // Negative indexes mean no placement: -1 leaves the field untouched, while 0 or more is
        // copied as is.
        if (positionIndex >= 0)
            prt.position_index = positionIndex;
        PackDataAsBytes(ref obj, prt);
        return obj;
    }

    /// <summary>
    /// The transfer slot index goes out as a bare common.Int32 wrapper, with no message of its own.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetTransferBuyRequest(int idx)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        common.Int32 prt = new common.Int32();
        prt.value = idx;
        PackDataAsBytes(ref obj, prt);

        return obj;
    }

    /// <summary>
    /// Asks the server to generate transfer offers, carrying only the boosters flag.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetTransferGenerateData(bool boosters)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.GenerateTransfer prt = new selrizo.GenerateTransfer();
        prt.boosters = boosters;
        PackDataAsBytes(ref obj, prt);

        return obj;
    }


    /// <summary>
    /// Builds the light per-match kicker update used by GetKickersInfo. It holds stamina, cards,
    /// disqualification, injury and positions only, with no skills or appearance.
    /// </summary>
    public selrizo.UpdateKickers.UpdatedKicker UpdateKickerFromState(Player player)
    {
        selrizo.UpdateKickers.UpdatedKicker prt_k = new selrizo.UpdateKickers.UpdatedKicker();
        prt_k.kicker_id = player.PlayerId;
        // Stamina comes from TempRealStaminaFloat only when the player has an injury that is
        // validated but not yet activated. Every other combination sends StaminaFloat.
        prt_k.stamina = player.HasInjury && !player.InjuryActivated && player.InjuryValidated ? player.TempRealStaminaFloat : player.StaminaFloat;
        prt_k.reds = (int)player.RedCards;
        prt_k.disqual = (int)player.Disqualification;
        prt_k.injury = player.Injury;
        prt_k.position = (selrizo.Position)player.Position;
        prt_k.current_position = (selrizo.Position)player.CurrentPositionOnField;
        return prt_k;
    }

    /// <summary>
    /// Converts a local Player into the full Kicker message: names, level, positions, status,
    /// skills, perks and head appearance. GetDetailedProfile, GetMatchRequest, GetTimeInfo and
    /// TransferKickerFromState all build their kicker lists through it, so a change here changes
    /// every one of those payloads.
    /// </summary>
    public selrizo.Kicker KickerFromState(Player player)
    {
        selrizo.Kicker prt_k = new selrizo.Kicker();
        prt_k.first_name_ru = player.FirstNameRus;
        prt_k.last_name_ru = player.LastNameRus;
        prt_k.first_name_en = player.FirstNameEng;
        prt_k.last_name_en = player.LastNameEng;
        prt_k.level = player.Level;
        prt_k.stamina = player.StaminaFloat;
        prt_k.country_id = player.CountryID;
        prt_k.position = (selrizo.Position)player.Position;
        prt_k.current_position = (selrizo.Position)player.CurrentPositionOnField;
        prt_k.saved_position = (selrizo.Position)player.SavedPosition; 
        prt_k.default_position = (selrizo.Position)player.DefaultPosition;

        prt_k.disqual = (int)player.Disqualification;
        prt_k.injury = player.Injury;
        // InjuryEndTime is scaled by 1000 before sending, so a local value of 5 is sent as 5000.
        prt_k.injury_update_time = player.InjuryEndTime * 1000;
        prt_k.number = player.Number;
        prt_k.reds = (int)player.RedCards;
        prt_k.talent = (int)player.Talent;
        prt_k.id = player.PlayerId;
        prt_k.price = (long)player.SellPrice;
        prt_k.rarity = player.RarityId;
        // Both skill holders are created fresh, so any skill not filled in below stays at its
        // protobuf default.
        prt_k.skill = new selrizo.Skill();
        prt_k.extra_skill = new selrizo.Skill();
        // Goalkeepers send the four keeper skills and field players send the four outfield skills.
        // The other group is left at default in both skill and extra_skill.
        if (player.Position == Positions.GK)
        {
            prt_k.skill.one_on_one = player.getSkill(Skill.ONE_ON_ONE);
            prt_k.skill.reaction = player.getSkill(Skill.REACTION);
            prt_k.skill.gk_technical = player.getSkill(Skill.GK_TECHNICAL);
            prt_k.skill.positioning = player.getSkill(Skill.POSITIONING);
            prt_k.extra_skill.one_on_one = player.GetExtraSkill(Skill.ONE_ON_ONE);
            prt_k.extra_skill.reaction = player.GetExtraSkill(Skill.REACTION);
            prt_k.extra_skill.gk_technical = player.GetExtraSkill(Skill.GK_TECHNICAL);
            prt_k.extra_skill.positioning = player.GetExtraSkill(Skill.POSITIONING);
        }
        else
        {
            prt_k.skill.tackling = player.getSkill(Skill.TACKLING);
            prt_k.skill.passing = player.getSkill(Skill.PASSING);
            prt_k.skill.shooting = player.getSkill(Skill.SHOOTING);
            prt_k.skill.dribbling = player.getSkill(Skill.DRIBBLING);
            prt_k.extra_skill.tackling = player.GetExtraSkill(Skill.TACKLING);
            prt_k.extra_skill.passing = player.GetExtraSkill(Skill.PASSING);
            prt_k.extra_skill.shooting = player.GetExtraSkill(Skill.SHOOTING);
            prt_k.extra_skill.dribbling = player.GetExtraSkill(Skill.DRIBBLING);
        }
        // Athleticism is shared by both groups, so it is filled after the branch for every
        // position.
        prt_k.skill.athleticism = player.getSkill(Skill.ATHLETICISM);
        prt_k.extra_skill.athleticism = player.GetExtraSkill(Skill.ATHLETICISM);
        prt_k.skill_points = (int)player.SkillPoints;
        prt_k.combination = (selrizo.Position)player.Combination;

        // Each perk pair maps its First through Utils.GetServerPerkType into the server perk type
        // and carries Second as the level. List order is kept.
        foreach (var p in player.Perks)
        {
            prt_k.perks.Add(new selrizo.Perk()
            {
                type = Utils.GetServerPerkType(p.First),
                level = p.Second
            });
        }

        // Yellow cards are always sent as zero from this converter.
        prt_k.yellows = 0;

        // Pre-fills exactly ten zero slots so the indexed writes below can address head_parts by
        // ServerPlayerHeadParts value. Every enum index used must stay below 10, or the indexer
        // throws ArgumentOutOfRangeException.
        for (int i = 0; i < 10; i++)
            prt_k.head_parts.Add(0);

        // Each assignment writes one appearance part into its enum slot. Any slot without an
        // assignment stays 0.
        prt_k.head_parts[(int)ServerPlayerHeadParts.BEARD] = player.PlayerHead.Beard;
        prt_k.head_parts[(int)ServerPlayerHeadParts.EYEBROWS] = player.PlayerHead.Eyebrows;
        prt_k.head_parts[(int)ServerPlayerHeadParts.EYES] = player.PlayerHead.Eyes;
        prt_k.head_parts[(int)ServerPlayerHeadParts.FACE] = player.PlayerHead.Face;
        prt_k.head_parts[(int)ServerPlayerHeadParts.HAIR] = player.PlayerHead.Hair;
        prt_k.head_parts[(int)ServerPlayerHeadParts.MOUTH] = player.PlayerHead.Mouth;
        prt_k.head_parts[(int)ServerPlayerHeadParts.NOSE] = player.PlayerHead.Nose;
        prt_k.head_parts[(int)ServerPlayerHeadParts.BEARD_COLOR] = player.PlayerHead.BeardColor;
        prt_k.head_parts[(int)ServerPlayerHeadParts.HAIR_COLOR] = player.PlayerHead.HairColor;
        prt_k.head_parts[(int)ServerPlayerHeadParts.SKIN_COLOR] = player.PlayerHead.SkinColor;

        return prt_k;
    }

    #region Messages

    /// <summary>
    /// Sends a role assignment for a player id; the int parameter is copied into player_id.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetChangeRoleRequest(int userID, selrizo.Role role)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.AssignRoleRequest prt = new selrizo.AssignRoleRequest();
        prt.player_id = userID;
        prt.role = role;

        PackDataAsBytes(ref obj, prt);

        return obj;
    }

    /// <summary>
    /// Sends a formation: the schema type plus one Position per entry, in list order.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject GeArrangement(int schema_type, List<Positions> positions)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.Arrangement prt_a = new selrizo.Arrangement();

        prt_a.schema_type = schema_type;
        // A count other than PLAYERS_ON_FIELD_MAX is only logged. Every given position is still
        // packed and sent.
        if (positions.Count != Globals.PLAYERS_ON_FIELD_MAX) {
            Debug.LogError(string.Format(" positions.Length != {0}", Globals.PLAYERS_ON_FIELD_MAX));
        }
        for ( int i = 0; i < positions.Count; i++) {
            prt_a.positions.Add((selrizo.Position)positions[i]);
        }

        PackDataAsBytes(ref obj, prt_a);

        return obj;
    }

    /// <summary>
    /// Builds an AllianceShort from explicit arguments, with the emblem converted by GetEmblem.
    /// GetShortAlliance sends the same message type filled from local alliance state.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject GetNewGuildInfo(string title, string slogan, int managerLvl, bool approval, AllianceEmblem emblem)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.AllianceShort prt_a = new selrizo.AllianceShort();

        prt_a.title = title;
        prt_a.motto = slogan;
        prt_a.min_manager_level = managerLvl;
        prt_a.approval = approval;
        prt_a.emblem = GetEmblem(emblem);

        PackDataAsBytes(ref obj, prt_a);
        return obj;
    }

    /// <summary>
    /// Converts a local building into its server form. TimeLeft becomes build_finish_time.
    /// </summary>
    public selrizo.Building BuildingFromState(Mobile11x11.Building bld)
    {
        return new selrizo.Building()
        {
            id = bld.Parm.Id,
            level = (int)bld.Level,
            build_finish_time = (long)bld.TimeLeft,
            available_xp = (long)(double)bld.UsedCapacityExperience,
            available_money = (long)(double)bld.UsedCapacityMoney
        };
    }

    public selrizo.Quest QuestFromState(Quest qst)
    {
        return new selrizo.Quest()
        {
            type = selrizo.QuestType.DAILY,
            id = 1,
            complete = true,
            reward = new selrizo.Reward()
        };
    }



    /// <summary>
    /// Carries an old and a new shirt number so the server can move a kicker from one number to
    /// another.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetChangeNumberMessage(int old, int current)
    {
        selrizo.ChangeKickerNumber chgk = new selrizo.ChangeKickerNumber();
        chgk.old_kicker_number = old;
        chgk.new_kicker_number = current;
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, chgk);
        return obj;
    }

    /// <summary>
    /// A level-up request is just the player's id wrapped in common.Int32.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject PlayerLevelUpRequest(Player player)
    {
        common.Int32 prt_req = new common.Int32();
        prt_req.value = player.PlayerId;

        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, prt_req);
        return obj;
    }

    /// <summary>
    /// Starts a master class of the given type for one kicker.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject MasterClassTrainingRequest(Player player, selrizo.MasterClassType trainingType)
    {
        selrizo.MasterClassStartRequest prt_req = new selrizo.MasterClassStartRequest();
        prt_req.kicker_id = player.PlayerId;
        prt_req.type = trainingType;

        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, prt_req);
        return obj;
    }

    /// <summary>
    /// Completes the player's current master class. The payload depends on player.MasterClassType,
    /// not on the perk argument.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject MasterClassCompleteRequest(Player player, Pair<Library11x11.Perk, int> perk)
    {
        selrizo.MasterClassComplete prt_req = new selrizo.MasterClassComplete();
        prt_req.kicker_id = player.PlayerId;
        // Position training sends the player's Combination. Perk training sends the perk pair
        // converted as in KickerFromState. Any other type sends only kicker_id, and perk is then
        // unused.
        if (player.MasterClassType == selrizo.MasterClassType.POSITION_TRAINING)
        {
            prt_req.combination = (selrizo.Position)player.Combination;
        }
        else if (player.MasterClassType == selrizo.MasterClassType.PERK_TRAINING)
        {
            prt_req.perk = new selrizo.Perk()
            {
                type = Utils.GetServerPerkType(perk.First),
                level = perk.Second
            };
        }

        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, prt_req);
        return obj;
    }

    /// <summary>
    /// Changes a member's alliance role, addressed by profile id.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetProfileRoleUpdate(long profileId, selrizo.AllianceRole role)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.ProfileAllianceRole allianceRole = new selrizo.ProfileAllianceRole();
        allianceRole.profile_id = profileId;
        allianceRole.role = role;

        PackDataAsBytes(ref obj, allianceRole);
        return obj;
    }

    /// <summary>
    /// Reads the local alliance's approval flag, minimum manager level, motto, title and emblem
    /// from global state into an AllianceShort.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetShortAlliance()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.AllianceShort allianceMessage = new selrizo.AllianceShort();
        allianceMessage.approval = Singleton<Globals>.Instance.State.Alliance.Local.Approval;
        allianceMessage.min_manager_level = Singleton<Globals>.Instance.State.Alliance.Local.MinManagerLevel;
        allianceMessage.motto = Singleton<Globals>.Instance.State.Alliance.Local.Motto;
        allianceMessage.title = Singleton<Globals>.Instance.State.Alliance.Local.Title;
        allianceMessage.emblem = GetEmblem(Singleton<Globals>.Instance.State.Alliance.Local.Emblem);

        PackDataAsBytes(ref obj, allianceMessage);
        return obj;
    }

    /// <summary>
    /// Replies to a join request for the given player id with the supplied accept or reject value.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetApproveToAlliance(long playerId, selrizo.ReplyToJoin result)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.ApproveJoiningToAlliance approve = new selrizo.ApproveJoiningToAlliance();
        approve.player_id = playerId;
        approve.reply = result;

        PackDataAsBytes(ref obj, approve);
        return obj;
    }

    /// <summary>
    /// Sends the three tactic enums as plain ints.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetCurrentTactics(Tactic tactic)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.Strategy strategy = new selrizo.Strategy();
        strategy.attack_style = (int)tactic.AttackStyle;
        strategy.general_tactic = (int)tactic.GeneralTactic;
        strategy.tackling_style = (int)tactic.TacklingStyle;

        PackDataAsBytes(ref obj, strategy);
        return obj;
    }

    /// <summary>
    /// Packs kicker role lists through GetTeamRoles, which keeps each list's order and marks empty
    /// slots with -1.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetCurrentRoles(List<Footballer> free_kick, List<Footballer> corner, List<Footballer> penalty)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.TeamRoles roles = GetTeamRoles(free_kick, corner, penalty);

        PackDataAsBytes(ref obj, roles);
        return obj;
    }

    /// <summary>
    /// Requests healing of one kicker by a specialist, paid in the chosen currency.
    /// </summary>
    internal Sfs2X.Entities.Data.ISFSObject HealInjuryRequest(int playerId, selrizo.SpecialistType specType, selrizo.ResourceType currency)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.HealInjuryRequest prt_inj = new selrizo.HealInjuryRequest();
        prt_inj.kicker_id = playerId;
        prt_inj.specialist = specType;
        prt_inj.currency_type = currency;

        PackDataAsBytes(ref obj, prt_inj);

        return obj;
    }

    /// <summary>
    /// Requests buying a specialist of the given type.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetBuySpecialistRequest(selrizo.SpecialistType type)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.PurchaseSpecialist prt = new selrizo.PurchaseSpecialist();
        // Each listed case copies the same value through. A type not listed leaves specialist at
        // the message's default value.
        switch (type)
        {
            case selrizo.SpecialistType.DOCTOR:
                prt.specialist = selrizo.SpecialistType.DOCTOR;
                break;
            case selrizo.SpecialistType.COACH:
                prt.specialist = selrizo.SpecialistType.COACH;
                break;
            case selrizo.SpecialistType.BUILDER:
                prt.specialist = selrizo.SpecialistType.BUILDER;
                break;
            case selrizo.SpecialistType.VETERAN:
                prt.specialist = selrizo.SpecialistType.VETERAN;
                break;
            case selrizo.SpecialistType.SCOUT:
                prt.specialist = selrizo.SpecialistType.SCOUT;
                break;
            case selrizo.SpecialistType.SURGEON:
                prt.specialist = selrizo.SpecialistType.SURGEON;
                break;
        }
        PackDataAsBytes(ref obj, prt);

        return obj;
    }

    /// <summary>
    /// Fills the new profile's region and language from PreciseLocale and the device model from
    /// Unity's SystemInfo.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetCreateProfileRequest()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.CreateProfileRequest prt = new selrizo.CreateProfileRequest();
        prt.country = PreciseLocale.GetRegion();
        prt.language = PreciseLocale.GetLanguage();
        prt.device_model = SystemInfo.deviceModel;

        PackDataAsBytes(ref obj, prt);

        return obj;
    }

    /// <summary>
    /// Sends a kicker's base skills only. Extra skills, stamina and other status fields are not
    /// included, unlike KickerFromState.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetUpdateKickerRequest(Player player)
    {
        selrizo.Skill skill = new selrizo.Skill();
        // Same split as in KickerFromState: keepers send keeper skills and others send outfield
        // skills, with athleticism added for both.
        if (player.Position == Positions.GK)
        {
            skill.one_on_one = player.getSkill(Skill.ONE_ON_ONE);
            skill.reaction = player.getSkill(Skill.REACTION);
            skill.gk_technical = player.getSkill(Skill.GK_TECHNICAL);
            skill.positioning = player.getSkill(Skill.POSITIONING);
        }
        else
        {
            skill.tackling = player.getSkill(Skill.TACKLING);
            skill.passing = player.getSkill(Skill.PASSING);
            skill.shooting = player.getSkill(Skill.SHOOTING);
            skill.dribbling = player.getSkill(Skill.DRIBBLING);
        }

        skill.athleticism = player.getSkill(Skill.ATHLETICISM);

        selrizo.UpdateKicker up = new selrizo.UpdateKicker();
        up.kicker_id = player.PlayerId;
        up.skill = skill;

        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, up);
        return obj;
    }

    /// <summary>
    /// Saves the default and saved positions of each given player, one entry per player in list
    /// order. An empty list sends an empty arrangement.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject SetUpdateKickerPositionRequest(List<Player> players)
    {
        selrizo.SaveArrangementRequest up = new selrizo.SaveArrangementRequest();
        foreach (Player player in players)
        {
            selrizo.KickerArrangement kickerArragne = new selrizo.KickerArrangement();
            kickerArragne.default_position = (selrizo.Position)player.DefaultPosition;
            kickerArragne.kicker_id = player.PlayerId;
            kickerArragne.saved_position = (selrizo.Position)player.SavedPosition;
            up.arrangement.Add(kickerArragne);
        }

        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, up);
        return obj;
    }

    #endregion

    /// <summary>
    /// Packs the full profile built by GetDetailedProfile.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetDetailedProfileRequest()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.DetailedProfile prt = GetDetailedProfile();
			
        PackDataAsBytes(ref obj, prt);
			
        return obj;
    }
		
    /// <summary>
    /// Selects an account by its login string, sent as a bare common.Str.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject ChooseAccount(string accountLogin)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        common.Str str = new common.Str();
        str.value = accountLogin;
        PackDataAsBytes(ref obj, str);
        return obj;
    }

    /// <summary>
    /// Sends a chat line. The type defaults to COMMON.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetChatRequest(string message, selrizo.ChatMessageType type = selrizo.ChatMessageType.COMMON)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.ChatRequest prt = new selrizo.ChatRequest();
        prt.message = message; 
        prt.type = type;
        PackDataAsBytes(ref obj, prt);
        return obj;
    }

    /// <summary>
    /// Wraps an ExchangeBoosters message with the resource type and amount as given.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetNotEnoughResourcesRequest(selrizo.ResourceType _type, int _currency)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.ExchangeBoosters request = new selrizo.ExchangeBoosters();
        request.type = _type;
        request.currency = _currency;
        PackDataAsBytes(ref obj, request);
        return obj;
    }

    /// <summary>
    /// Pairs the kicker built by KickerFromState from the slot with the slot's own price. The
    /// kicker message also gets its own price field from SellPrice, so the two prices can differ.
    /// </summary>
    public selrizo.TransferKicker TransferKickerFromState(Mobile11x11.TransferSlot slot)
    {
        selrizo.TransferKicker trsfKicker = new selrizo.TransferKicker();
        trsfKicker.kicker = KickerFromState(slot);
        trsfKicker.price = slot.Price;
        return trsfKicker;
    }

    #region DBG
    /// <summary>
    /// Builds club info from global state. When Globals is not initialized, only the language is
    /// set, and manager, resource and country fields stay at their defaults.
    /// </summary>
    public selrizo.ClubInfo GetDbgClubInfo()
    {
        selrizo.ClubInfo ci = new selrizo.ClubInfo();
        // Resources are read through GetResourceCount per currency, and the country comes from the
        // team.
        if (Singleton<Globals>.Instance.Initialized)
        {
            ci.manager_level = Singleton<Globals>.Instance.State.ManagerLevel;
            ci.manager_xp = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_MANAGER_XP);
            ci.money = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_MONEY);
            ci.xp = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_XP);
            ci.boosters = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_BOOST);
            ci.country_id = Singleton<Globals>.Instance.State.Team.CountryID;
        }
        ci.language = "Russian";
        return ci;
    }

    /// <summary>
    /// Assembles the full profile. Club info, the arrangement and the tshirt are always filled.
    /// Strategy, kickers, buildings, quests and activity figures are added only once Globals is
    /// initialized.
    /// </summary>
    public selrizo.DetailedProfile GetDetailedProfile()
    {
        selrizo.DetailedProfile profile = new selrizo.DetailedProfile();
        profile.display_name = Singleton<Globals>.Instance.State.Team.RealName;
        // GetDbgClubInfo supplies the base club info, and the lines below then write money,
        // manager level, manager XP and XP again unconditionally. These values are therefore set
        // even when Globals is not initialized; country_id is not.
        profile.club_info = GetDbgClubInfo();
        // Reading Team.Kit here and Team.RealName above happens before any Initialized check, so
        // the team state must already exist when this is called.
        profile.tshirt = GetTshirt(Singleton<Globals>.Instance.State.Team.Kit);
        profile.transfer = new selrizo.Transfer();
        profile.activity_info = new selrizo.ActivityInfo();

        profile.club_info.money = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_MONEY);
        profile.club_info.manager_level = Singleton<Globals>.Instance.State.ManagerLevel;
        profile.club_info.manager_xp = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_MANAGER_XP);
        profile.club_info.profile_alliance = new selrizo.ProfileAlliance();
        profile.club_info.arrangement = new selrizo.Arrangement();
        // The arrangement sends DefaultScheme's positions in order, with schema_type taken from
        // SavedMatchType.
        foreach (Positions p in Singleton<Globals>.Instance.State.DefaultScheme)
        {
            profile.club_info.arrangement.positions.Add((selrizo.Position)p);
        }
        profile.club_info.arrangement.schema_type = (int)Singleton<Globals>.Instance.State.SavedMatchType;
        profile.club_info.xp = Singleton<Globals>.Instance.State.Resources.GetResourceCount(Mobile11x11.eCurrency.E_XP);

        // Everything in this block is absent from the profile when Globals is not initialized:
        // strategy stays null and the kicker and building lists stay empty.
        if(Singleton<Globals>.Instance.Initialized)
        {
            profile.strategy = new selrizo.Strategy();
            profile.strategy.general_tactic = (int)Singleton<Globals>.Instance.State.Team.Tactic.GeneralTactic;
            profile.strategy.attack_style = (int)Singleton<Globals>.Instance.State.Team.Tactic.AttackStyle;
            profile.strategy.tackling_style = (int)Singleton<Globals>.Instance.State.Team.Tactic.TacklingStyle;

            foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
            {
                selrizo.Kicker prt_kicker = KickerFromState(player);
                profile.kickers.Add(prt_kicker);
            }

            foreach (Building b in Singleton<Globals>.Instance.State.Buildings)
            {
                selrizo.Building prt_bld = BuildingFromState(b);
                profile.buildings.Add(prt_bld);
            }

            profile.quests = new selrizo.Quests();
            // Daily quests come first and achievement quests after them, both flattened into one
            // quests list through QuestFromState.
            foreach (Quest qst in Singleton<Globals>.Instance.State.Quests.ActiveDailyQuests)
            {
                selrizo.Quest prt_qst = QuestFromState(qst);
                profile.quests.quests.Add(prt_qst);
            }

            foreach (Quest qst in Singleton<Globals>.Instance.State.Quests.ActiveAchievementQuests)
            {
                selrizo.Quest prt_qst = QuestFromState(qst);
                profile.quests.quests.Add(prt_qst);
            }

            profile.quests.update_time = Singleton<Globals>.Instance.State.Quests.DailyUpdateTime;

            // Activity counters are converted to long or int by cast, which truncates any
            // fractional part.
            profile.activity_info.active_time = (long)Singleton<Globals>.Instance.TimeInfo.ActiveTime;
            profile.activity_info.all_time = (long)Singleton<Globals>.Instance.TimeInfo.FullTime;
            profile.activity_info.launches = (int)Singleton<Globals>.Instance.TimeInfo.LaunchCount;
            profile.activity_info.last_active_date = Singleton<Globals>.Instance.TimeInfo.LastActivity;
            profile.activity_info.speed = Singleton<Globals>.Instance.TimeInfo.TimeSpeed;
        }
        return profile;
    }

    /// <summary>
    /// Builds a partial profile update. Each field is set only when supplied: a null or empty
    /// string, a null tshirt or a negative country id leaves that field unset. For example, a name
    /// of "" with country 0 sends only country_id.
    /// </summary>
    internal Sfs2X.Entities.Data.ISFSObject GetCommonInfo(string display_name, selrizo.Tshirt tshirt, int country_id, string language)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.UpdateCommonInfo prt = new selrizo.UpdateCommonInfo();
        if (!string.IsNullOrEmpty(display_name))
            prt.display_name = display_name;
        if (tshirt != null)
            prt.t_shirt = tshirt;
        if (country_id >= 0)
            prt.country_id = country_id;
        if (!string.IsNullOrEmpty(language))
            prt.language = language;

        PackDataAsBytes(ref obj, prt);

        return obj;
    }

    /// <summary>
    /// Requests one page of the alliance list with sort order, sort property, title filter and id.
    /// The page size defaults to 20.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject GetAllianceListRequest(int page, common.SortOrder sOrder, selrizo.AllianceSortProperty sortProp, string title, long id, int itemPerPage = 20)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.GetAlliancesRequest alliancesRequest = new selrizo.GetAlliancesRequest();
        alliancesRequest.page = page;
        alliancesRequest.sort_order = sOrder;
        alliancesRequest.sort_property = sortProp;
        alliancesRequest.title = title;
        alliancesRequest.id = id;
        alliancesRequest.items_per_page = itemPerPage;
        PackDataAsBytes(ref obj, alliancesRequest);
        return obj;
    }

    /// <summary>
    /// Asks the server for a generated team for the local team's country. Unlike most builders,
    /// this one reads state through Globals.Instance rather than Singleton&lt;Globals&gt;.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetGenerateTeam()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.GenerateTeamRequest req = new selrizo.GenerateTeamRequest();
        req.country_id = Globals.Instance.State.Team.CountryID;
        PackDataAsBytes(ref obj, req);
        return obj;
    }

    /// <summary>
    /// Packs an already built championship match result as is, with no conversion.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject GetChampionshipTour(selrizo.ChampionshipMatchResult match)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        PackDataAsBytes(ref obj, match);
        return obj;
    }

    /// <summary>
    /// Converts a kit's three colors to ints through SelravexUtils.ColorToInt and copies the kit
    /// type.
    /// </summary>
    public selrizo.Tshirt GetTshirt(KitInfo kit)
    {
        selrizo.Tshirt tshirt = new selrizo.Tshirt()
        {
            primary_color = SelravexUtils.ColorToInt(kit.PrimaryColor),
            secondary_color = SelravexUtils.ColorToInt(kit.SecondaryColor),
            ternary_color = SelravexUtils.ColorToInt(kit.ThirdColor),
            type = kit.Type
        };
        return tshirt;
    }

    /// <summary>
    /// Converts an emblem's two foreground colors and its background color the same way as
    /// GetTshirt.
    /// </summary>
    public selrizo.AllianceEmblem GetEmblem(AllianceEmblem aemblem)
    {
        selrizo.AllianceEmblem emblem = new selrizo.AllianceEmblem()
        {
            first_color = SelravexUtils.ColorToInt(aemblem.PrimaryColor),
            second_color = SelravexUtils.ColorToInt(aemblem.SecondaryColor),
            background_color = SelravexUtils.ColorToInt(aemblem.BackgroundColor),
            type = aemblem.Type
        };
        return emblem;
    }

    /// <summary>
    /// Builds one debug resources request combining added amounts, level settings and reset flags.
    /// Every argument is copied straight into the matching field.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetDebugResources(int addMoney, int addXP, int addBoost, int fans, int unionPoints, int pvpPoints, bool reset, bool finishWT, bool delete, int vipLevel, int managerLevel, int speed, bool resetDailyQuests = false, bool cooldownChampionship = false)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.DebugResources prt_res = new selrizo.DebugResources();

        prt_res.union_points = unionPoints;
        prt_res.money = addMoney;
        prt_res.xp = addXP;
        prt_res.boosters = addBoost;
        prt_res.fans = fans;
        prt_res.rating_points = pvpPoints;
        prt_res.reset = reset;
        prt_res.delete = delete;
        prt_res.finish_world_tour = finishWT;
        prt_res.vip_level = vipLevel;
        prt_res.manager_lvl = managerLevel;
        prt_res.reset_daily_quests = resetDailyQuests;
        prt_res.cooldown_championship = cooldownChampionship;
        // Speed is an optional wrapper. For any value below 1 the wrapper stays null, so a speed
        // of 0 is sent as no speed at all.
        if (speed >= 1)
        {
            prt_res.speed = new common.Int32();
            prt_res.speed.value = speed;
        }

        PackDataAsBytes(ref obj, prt_res);
        return obj;
    }

    /// <summary>
    /// Sends the tutorial stage name as a bare common.Str.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetUpdateTutorialStage( string name)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        common.Str str = new common.Str();
        str.value = name;

        PackDataAsBytes(ref obj, str);
        return obj;
    }
    #endregion

    /// <summary>
    /// Reports the end of a world tour stage using the current match score and the last tournament.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetWTStageEndRequest()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.CompleteStageRequest finish_req = new selrizo.CompleteStageRequest();
        MatchKeeper match = Globals.Instance.State.CurrentMatch;
        // Only a strictly higher player score counts as a win, so a draw takes the loss branch.
        finish_req.isWon = match.ScorePlayer > match.ScoreOpponent;
        finish_req.country = Globals.Instance.State.WorldTour.LastTournament.Country.CountryId;
        Debug.Log(string.Format("{0} - {1}", (int)eTourStage.E_FINAL, (int)Globals.Instance.State.WorldTour.LastTournament.LastPlayerStage));
        // A win measures the stage from CompletedStage and a loss from LastPlayerStage, each
        // subtracted from E_FINAL's enum value. If E_FINAL were 4 and CompletedStage 1, the stage
        // sent would be 3.
        if (finish_req.isWon)
        {
            finish_req.stage = (int)eTourStage.E_FINAL - (int)Globals.Instance.State.WorldTour.LastTournament.CompletedStage;
        }
        else
        {
            finish_req.stage = (int)eTourStage.E_FINAL - (int)Globals.Instance.State.WorldTour.LastTournament.LastPlayerStage;
        }
        finish_req.zone = Globals.Instance.State.WorldTour.LastTournament.Country.Zone.Alias;
        // The match list comes from the tournament's GetLastStageMatchesInfo and is appended after
        // the stage and zone are set.
        finish_req.matches.AddRange(Globals.Instance.State.WorldTour.LastTournament.GetLastStageMatchesInfo());
        PackDataAsBytes(ref obj, finish_req);
        return obj;
    }

    /// <summary>
    /// Sends the light UpdatedKicker form of every player in TeamList, in list order.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetKickersInfo()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.UpdateKickers prt_k = new selrizo.UpdateKickers();
        foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
        {
            selrizo.UpdateKickers.UpdatedKicker prt_kicker = UpdateKickerFromState(player);
            prt_k.kickers.Add(prt_kicker);
        }

        PackDataAsBytes(ref obj, prt_k);

        return obj;
    }
		
    /// <summary>
    /// Reports an injury for one kicker with the given injury type. Only the kicker id and the type
    /// are written into the message.
    /// </summary>
    public Sfs2X.Entities.Data.ISFSObject GetInjuryRequest(int playerId, InjuryParm parm, selrizo.InjuryType type)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.pvp.Injuries prt_inj = new selrizo.pvp.Injuries();
        prt_inj.kicker_id = playerId;
        prt_inj.injury = type;

        PackDataAsBytes(ref obj, prt_inj);

        return obj;
    }
		
    /// <summary>
    /// Sends the local team for matchmaking. Every TeamList player goes into main_kickers with no
    /// field or reserve split, unlike GetTimeInfo.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetMatchRequest()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.Tshirt tshirt = GetTshirt(Singleton<Globals>.Instance.State.Team.Kit);

        selrizo.pvp.Team prt_tm = new selrizo.pvp.Team();
        prt_tm.profile_id = SFSllxll.Instance.UserData.UserID;
        prt_tm.name = Singleton<Globals>.Instance.State.Team.RealName;
        prt_tm.country_id = Singleton<Globals>.Instance.State.Team.CountryID;
        prt_tm.tshirt = tshirt;
        foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
        {
            selrizo.Kicker prt_kicker = KickerFromState(player);
            prt_tm.main_kickers.Add(prt_kicker);
        }
        prt_tm.strategy = new selrizo.Strategy();
        prt_tm.strategy.general_tactic = (int)Singleton<Globals>.Instance.State.Team.Tactic.GeneralTactic;
        prt_tm.strategy.attack_style = (int)Singleton<Globals>.Instance.State.Team.Tactic.AttackStyle;
        prt_tm.strategy.tackling_style = (int)Singleton<Globals>.Instance.State.Team.Tactic.TacklingStyle;
        // Roles come from the current-match free kick, corner and penalty lists, converted by
        // GetTeamRoles.
        selrizo.TeamRoles roles = GetTeamRoles(Singleton<Globals>.Instance.State.Team.CurrentMatchFreeKickList, Singleton<Globals>.Instance.State.Team.CurrentMatchCornerList, Singleton<Globals>.Instance.State.Team.CurrentMatchPenaltyList);
        prt_tm.roles = roles;
        prt_tm.manager_level = Singleton<Globals>.Instance.State.ManagerLevel;
        prt_tm.vip_level = Singleton<Globals>.Instance.State.VipRank.Level;
        PackDataAsBytes(ref obj, prt_tm);
        return obj;
    }

    /// <summary>
    /// Builds the team snapshot sent at a PvP state change. It holds identity, kit, tactics,
    /// levels, roles and players split into main and reserve. Later states also carry the last
    /// result and the logged substitutions.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetTimeInfo(long match = -1, selrizo.pvp.PvPState time = selrizo.pvp.PvPState.LINE_UP)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.Tshirt tshirt = GetTshirt(Singleton<Globals>.Instance.State.Team.Kit);

        selrizo.pvp.Team teamMsg = new selrizo.pvp.Team();
        PlayerTeamInfo team = Singleton<Globals>.Instance.State.Team;
        teamMsg.profile_id = SFSllxll.Instance.UserData.UserID;
        teamMsg.name = team.RealName;
        teamMsg.country_id = team.CountryID;
        teamMsg.tshirt = tshirt;
        teamMsg.strategy = new selrizo.Strategy();
        teamMsg.strategy.general_tactic = (int)team.Tactic.GeneralTactic;
        teamMsg.strategy.attack_style = (int)team.Tactic.AttackStyle;
        teamMsg.strategy.tackling_style = (int)team.Tactic.TacklingStyle;
        teamMsg.vip_level = Singleton<Globals>.Instance.State.VipRank.Level;
        teamMsg.manager_level = Singleton<Globals>.Instance.State.ManagerLevel;
        selrizo.TeamRoles roles = GetTeamRoles(team.CurrentMatchFreeKickList, team.CurrentMatchCornerList, team.CurrentMatchPenaltyList);
        teamMsg.roles = roles;
        // Any player whose current position is not SUBSTITUTE goes to main_kickers. Substitutes go
        // to reserve_kickers only when CanBeOnReserve allows it, and are otherwise left out.
        foreach (Player player in Singleton<Globals>.Instance.State.Team.TeamList)
        {
            selrizo.Kicker prt_kicker = KickerFromState(player);
            if (player.CurrentPositionOnField != Positions.SUBSTITUTE)
            {
                // A field player failing CanBeOnField is only logged and is still added to
                // main_kickers.
                if (!player.CanBeOnField())
                {
                    Debug.LogError(string.Format("ERROR - player in main_kickers ID = {0} can't be on field", player.PlayerId));
                }
                teamMsg.main_kickers.Add(prt_kicker);
            }
            else
            {
                if (player.CanBeOnReserve())
                {
                    teamMsg.reserve_kickers.Add(prt_kicker);
                }
            }
        }
        Debug.Log(string.Format("Count {0} - {1} ", teamMsg.main_kickers.Count, teamMsg.reserve_kickers.Count));
        
        selrizo.pvp.PvPTimeInfo timeInfo = new selrizo.pvp.PvPTimeInfo();
        timeInfo.match_id = match;
        timeInfo.state = time;
        timeInfo.team = teamMsg;

        // A time after the first carries the last time's result and the substitution log; the first
        // time's start (from the line-up, before any time was played) sends just the team.
        if (time > selrizo.pvp.PvPState.FIRST_TIME)
        {
            Debug.Log(string.Format("Result Check {0}", time));
            // The result is built from the recorded match and the running scores, as in
            // GetFinishResult.
            timeInfo.time_result = GetTimeResult(match, time);

            // Every logged substitution is sent as an outgoing and incoming player id pair, in the
            // history's order.
            List<SubstitutesHistory.HistoryElement<Player>> loggedSubs = SubstitutesHistory.Instance.GetSubstitutions();
            foreach (SubstitutesHistory.HistoryElement<Player> history in loggedSubs)
            {
                // Setting SubstOut on the outgoing Player changes local state as a side effect of
                // building this message.
                history.Out.SubstOut = 1;
                selrizo.pvp.Substitution subs = new selrizo.pvp.Substitution();
                subs.who_id = history.Out.PlayerId;
                subs.by_whom_id = history.In.PlayerId;
                timeInfo.team.substitutions.Add(subs);
            }
        }
        
        PackDataAsBytes(ref obj, timeInfo);
        return obj;
    }

    /// <summary>
    /// Sends only the match id and state with no team or result.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetInvalidTimeInfo(long match = -1, selrizo.pvp.PvPState time = selrizo.pvp.PvPState.LINE_UP)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
        selrizo.pvp.PvPTimeInfo timeInfo = new selrizo.pvp.PvPTimeInfo();
        timeInfo.match_id = match;
        timeInfo.state = time;
        PackDataAsBytes(ref obj, timeInfo);
        return obj;
    }

    /// <summary>
    /// Converts three role lists into id lists of the same length and order. A null slot becomes
    /// -1, so slot positions survive; for example, [A, null, B] becomes [A.id, -1, B.id].
    /// </summary>
    public selrizo.TeamRoles GetTeamRoles(List<Footballer> free_kick, List<Footballer> corner, List<Footballer> penalty)
    {
        selrizo.TeamRoles teamRoles = new selrizo.TeamRoles();
        // The foreach casts each Footballer to Player, so any non-null entry that is not a Player
        // throws InvalidCastException.
        foreach (Player p in free_kick)
        {
            int kick_id = p != null ? p.PlayerId : -1;
            teamRoles.free_kick_kicker_ids.Add(kick_id);
        }
        foreach (Player p in corner)
        {
            var id = p != null ? p.PlayerId : -1;
            teamRoles.corner_kicker_ids.Add(id);
        }
        foreach (Player p in penalty)
        {
            var id = p != null ? p.PlayerId : -1;
            teamRoles.penalty_kicker_ids.Add(id);
        }
        return teamRoles;
    }

    /// <summary>
    /// Packs the time result alone, without any team snapshot, for the given match and state.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetFinishResult(long match = -1, selrizo.pvp.PvPState time = selrizo.pvp.PvPState.LINE_UP)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.pvp.PvPTimeResult result = GetTimeResult(match, time);
        PackDataAsBytes(ref obj, result);

        return obj;
    }

    /// <summary>
    /// Builds the score of a PvP time. It orders the two teams by profile id, reads totals and
    /// penalty counts from DataController, and separates penalties out of the totals. It needs
    /// MatchRecordController.LastMatchInfo to hold both teams.
    /// </summary>
    protected selrizo.pvp.PvPTimeResult GetTimeResult(long match = -1, selrizo.pvp.PvPState time = selrizo.pvp.PvPState.LINE_UP)
    {
        selrizo.pvp.TeamScore teamHome = new selrizo.pvp.TeamScore();
        selrizo.pvp.TeamScore teamGuest = new selrizo.pvp.TeamScore();

        selrizo.pvp.PvPTimeOrder lastInfo = MatchRecordController.Instance.LastMatchInfo;
        // The local user is found by comparing its UserID with the first team's profile id. Any
        // other case treats the second team as the local one.
        bool itsMe = lastInfo.first.profile_id == SFSllxll.Instance.UserData.UserID;
        selrizo.pvp.Team enemy = itsMe ? lastInfo.second : lastInfo.first;
        selrizo.pvp.Team me = itsMe ? lastInfo.first : lastInfo.second;
        bool mutualExcluded = me.profile_id < enemy.profile_id;// Normal happens. Just keeping normal order from profiles

        // The home and guest totals come from DataController and are paired below with the lower
        // and higher profile ids respectively.
        int TotalHomeScore = DataController.Instance.GetTotalHomeScore();
        int TotalGuestScore = DataController.Instance.GetTotalGuestScore();

        int homePenalties = DataController.Instance.GetPenaltyHomeScore();
        int guestPenalties = DataController.Instance.GetPenaltyGuestScore();

        // A penalty count of -1 means no shootout and leaves the total alone. Otherwise penalties
        // are taken out: a home total of 5 with 3 penalties sends score 2 and penalty 3.
        if (homePenalties > -1)
            TotalHomeScore -= homePenalties;
        if(guestPenalties > -1)
            TotalGuestScore -= guestPenalties;

        // The lower profile id always becomes the first team and the higher one the second. With
        // ids 10 for the local user and 20 for the opponent, the local user is home.
        teamHome.profile_id = mutualExcluded ? me.profile_id : enemy.profile_id;
        teamHome.score = TotalHomeScore;
        teamHome.penalty = homePenalties;

        teamGuest.profile_id = mutualExcluded ? enemy.profile_id : me.profile_id;
        teamGuest.score = TotalGuestScore;
        teamGuest.penalty = guestPenalties;


        // Home is written as first_team_score and guest as second_team_score, tagged with the
        // match id and state.
        selrizo.pvp.PvPTimeResult result = new selrizo.pvp.PvPTimeResult();
        result.match_id = match;
        result.first_team_score = teamHome;
        result.second_team_score = teamGuest;
        result.state = time;

        Debug.Log("<color=gray>PvPTimeResult: (HomeScore:" + teamHome.score + "  HomePenalty:" + teamHome.penalty + " ) | ( GuestScore:" + teamGuest.score + "  GuestPenalty:" + teamGuest.penalty + ")</color>");

        return result;
    }


    /// <summary>
    /// Requests the view of one PvP time, given by match id and state.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetPvPTimeView(long matchID, selrizo.pvp.PvPState timeNum)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        selrizo.pvp.PvPTimeView view = new selrizo.pvp.PvPTimeView();
        view.match_id = matchID;
        view.state = timeNum;

        PackDataAsBytes(ref obj, view);

        return obj;
    }

    /// <summary>
    /// Joins a PvP tournament by id, sent as common.Int32.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetPvPTournamenJoinObj(int id)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        common.Int32 idInt = new common.Int32();
        idInt.value = id;

        PackDataAsBytes(ref obj, idInt);

        return obj;
    }

    /// <summary>
    /// Leaving a tournament needs no data, so an empty NullDTO is packed.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetPvPTournamenLeaveObj()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        common.NullDTO nullDTO = new common.NullDTO();

        PackDataAsBytes(ref obj, nullDTO);

        return obj;
    }

    /// <summary>
    /// Skips a tournament cooldown. The payload has the same shape as the join request, a
    /// common.Int32 id.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetPvPTournamenSkipCooldownObj(int id)
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        common.Int32 idInt = new common.Int32();
        idInt.value = id;

        PackDataAsBytes(ref obj, idInt);

        return obj;
    }

    /// <summary>
    /// Listing tournaments also sends an empty NullDTO.
    /// </summary>
    public Sfs2X.Entities.Data.SFSObject GetPvPTournamenListObj()
    {
        Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();

        common.NullDTO nullDTO = new common.NullDTO();

        PackDataAsBytes(ref obj, nullDTO);

        return obj;
    }
}
