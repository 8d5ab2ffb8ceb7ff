// Part of the game server stand-in: the debug panel's requests ("debug", DebugResources), answered
// only for a profile with the CHEATING permission: resources added, the VIP rank or the manager
// level set, the game's times sped up, the daily quests drawn anew, the championship's wait ended,
// and the profile reset (a new club, the same id) or deleted (a new club, a new id).
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        private object Debug(Account a, selrizo.DebugResources request)
        {
            if ((a.Detailed.permissions & (int)selrizo.Permissions.CHEATING) == 0)
                return new Refusal((int)common.RequestErrorCode.SECURITY_ERROR, "no debug permission");
            if (request.reset || request.delete)
            {
                a.Profile = NewProfile(request.delete ? ++_lastProfileId : a.Profile.short_profile.profile_id);
                a.Profile.detailed_profile.permissions = request.delete ? 0 : (int)selrizo.Permissions.CHEATING;
                a.CollectedAt.Clear();
                a.Done.Clear();
                a.Offers.Clear();
                a.DailyResetAt = a.StaminaAt = 0;
                a.QuestsSent = null;
                a.PendingReward = null;
                SendProfile(a, ProfilePush);
                return request;
            }
            a.Club.money += request.money;
            a.Club.xp += request.xp;
            a.Club.boosters += request.boosters;
            a.Club.fans += request.fans;
            a.Club.union_points += request.union_points;
            if (a.Detailed.pvp_league != null)
                a.Detailed.pvp_league.points += request.rating_points;
            if (request.boosters != 0)
                a.Send(BoostersPush, new selrizo.BoostersChange { boosters = a.Club.boosters, delta = request.boosters });
            if (request.vip_level >= 0)
            {
                Dictionary<object, object> rank = VipRank(request.vip_level);
                if (rank == null)
                    return new Refusal(selrizo.CommonError.MAX_LEVEL);
                a.Club.vip_level = request.vip_level;
                AddVipBoosters(a, GameData.Int(rank, "Threshold") - a.Club.vip_boosters);
                a.Club.vip_level = request.vip_level;
            }
            if (request.manager_lvl > 0)
            {
                if (ManagerLevel(request.manager_lvl) == null)
                    return new Refusal(selrizo.CommonError.MAX_LEVEL);
                a.Club.manager_level = request.manager_lvl;
                a.Club.manager_xp = 0;
            }
            if (request.speed != null)
                a.Detailed.activity_info.speed = request.speed.value;
            if (request.reset_daily_quests)
            {
                a.Detailed.quests.quests.RemoveAll(q => q.id == PaidQuestId);
                NewDailyQuests(a);
            }
            if (request.cooldown_championship && a.Detailed.championship != null)
                a.Detailed.championship.next_match_time = 0;
            return request;
        }
    }
}
