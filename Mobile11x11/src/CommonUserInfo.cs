/*
 * Holds one player's alliance data and is used for both members and pending anticipants. It is
 * filled from a member record or an anticipant record, copied by the copy constructor, and
 * converted between the server and local role enums. The nested comparers sort in descending order
 * of one rating field, and ties are ordered by descending PlayerId.
 */
using System.Collections.Generic;
using selrizo;

public class CommonUserInfo
{
    public CommonUserInfo()
    {
        // -1 marks values not yet set; an anticipant record never fills the ratings or VipLevel,
        // so they stay at -1.
        CountryId = -1;
        DisplayName = string.Empty;
        Level = -1;
        ManagerLevel = -1;
        PlayerId = -1;
        Rating = -1;
        Role = eAllianceRoles.E_MEMBER;
        RatingToday = -1;
        RatingYesterday = -1;
        RatingLastSeason = -1;
        VipLevel = -1;
    }

    public CommonUserInfo(CommonUserInfo copy)
    {
        CountryId = copy.CountryId;
        DisplayName = copy.DisplayName;
        Level = copy.Level;
        ManagerLevel = copy.ManagerLevel;
        PlayerId = copy.PlayerId;
        Rating = copy.Rating;
        Role = copy.Role;
        RatingToday = copy.RatingToday;
        RatingYesterday = copy.RatingYesterday;
        RatingLastSeason = copy.RatingLastSeason;
        VipLevel = copy.VipLevel;
    }

    public int            CountryId { get; set; }
    public string         DisplayName { get; set; }
    public int            Level { get; set; }
    public int            ManagerLevel { get; set; }
    public long           PlayerId { get; set; }
    public int            Rating { get; set; }
    public int            RatingToday { get; set; }
    public int            RatingYesterday { get; set; }
    public int            RatingLastSeason { get; set; }
    public int            VipLevel { get; set; }
    public eAllianceRoles Role { get; set; }

    public bool IsMember 
    {
        // The role is tested as a bit flag: any role without the E_ANTICIPANT bit counts as a
        // member.
        get { return (Role & eAllianceRoles.E_ANTICIPANT) == 0; }
    }

    public static eAllianceRoles RoleServerToLocal(AllianceRole role)
    {
        switch (role)
        {
            case AllianceRole.A_ADMIN:
                return eAllianceRoles.E_ADMIN;
            case AllianceRole.A_MEMEBER:
                return eAllianceRoles.E_MEMBER;
            case AllianceRole.A_MODERATOR:
                return eAllianceRoles.E_MODERATOR;
            case AllianceRole.A_OWNER:
                return eAllianceRoles.E_OWNER;
        }
        // Server roles not listed above fall back to member.
        return eAllianceRoles.E_MEMBER;
    }

    public static AllianceRole RoleLocalToServer(eAllianceRoles role)
    {
        switch (role)
        {
            case eAllianceRoles.E_ADMIN:
                return AllianceRole.A_ADMIN;
            case eAllianceRoles.E_MEMBER:
                return AllianceRole.A_MEMEBER;
            case eAllianceRoles.E_MODERATOR:
                return AllianceRole.A_MODERATOR;
            case eAllianceRoles.E_OWNER:
                return AllianceRole.A_OWNER;
        }
        // E_ANTICIPANT and any other unlisted local role are sent as A_MEMEBER.
        return AllianceRole.A_MEMEBER;
    }

    public void InitFromAniticipantInfo(AllianceAnticipantInfo anticipant)
    {
        CountryId = anticipant.country_id;
        DisplayName = anticipant.display_name;
        Level = anticipant.level;
        ManagerLevel = anticipant.manager_level;
        PlayerId = anticipant.player_id;
        // The role is forced to anticipant, and ratings and VipLevel keep their previous values.
        Role = eAllianceRoles.E_ANTICIPANT;
    }

    public void InitFromMemberInfo(AllianceMemberInfo member)
    {
        CountryId = member.country_id;
        DisplayName = member.display_name;
        Level = member.level;
        ManagerLevel = member.manager_level;
        PlayerId = member.player_id;
        Rating = member.points;
        RatingToday = member.today_points;
        RatingYesterday = member.yesterday_points;
        RatingLastSeason = member.prev_season_points;
        VipLevel = member.vip_lvl;
        Role = RoleServerToLocal(member.role);
    }

    public class ComparByAllDays : Comparer<CommonUserInfo>
    {
        public override int Compare(CommonUserInfo x, CommonUserInfo y)
        {
            // The higher rating sorts first: with x.Rating 30 and y.Rating 50 the result is 1, so
            // y comes before x. On equal ratings, PlayerId 9 comes before 7, and only the same id
            // gives 0.
            if (x.Rating == y.Rating)
            {
                return x.PlayerId == y.PlayerId ? 0 :                                      
                       x.PlayerId <  y.PlayerId ? 1 : -1;
            }
            return x.Rating < y.Rating ? 1 : -1;
        }
    }

    public class ComparByToday : Comparer<CommonUserInfo>
    {
        public override int Compare(CommonUserInfo x, CommonUserInfo y)
        {
            // Same ordering as ComparByAllDays, applied to RatingToday.
            if (x.RatingToday == y.RatingToday)
            {
                return x.PlayerId == y.PlayerId ? 0 :
                       x.PlayerId < y.PlayerId ? 1 : -1;
            }
            return x.RatingToday < y.RatingToday ? 1 : -1;
        }
    }

    public class ComparByYesterday : Comparer<CommonUserInfo>
    {
        public override int Compare(CommonUserInfo x, CommonUserInfo y)
        {
            // Same ordering as ComparByAllDays, applied to RatingYesterday.
            if (x.RatingYesterday == y.RatingYesterday)
            {
                return x.PlayerId == y.PlayerId ? 0 :
                       x.PlayerId < y.PlayerId ? 1 : -1;
            }
            return x.RatingYesterday < y.RatingYesterday ? 1 : -1;
        }
    }

    public class ComparByLastSeason : Comparer<CommonUserInfo>
    {
        public override int Compare(CommonUserInfo x, CommonUserInfo y)
        {
            // Same ordering as ComparByAllDays, applied to RatingLastSeason.
            if (x.RatingLastSeason == y.RatingLastSeason)
            {
                return x.PlayerId == y.PlayerId ? 0 :
                       x.PlayerId < y.PlayerId ? 1 : -1;
            }
            return x.RatingLastSeason < y.RatingLastSeason ? 1 : -1;
        }
    }
}
