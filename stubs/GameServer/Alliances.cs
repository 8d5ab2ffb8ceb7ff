// Part of the game server stand-in: alliances (create_alliance, get_alliances, get_alliance,
// join_to_alliance, leave_alliance, update_alliance, update_alliance_role,
// approve_joining_to_alliance, evict_alliance_member, disband_alliance, give_ads). The server holds
// a few other clubs' alliances (one of them full) and the users' own; a club it plays asks to join
// a user's alliance that wants approval, and the owners it plays approve a user's request at once.
// Limits, prices and the guild house needed come from Alliance.yaml. Members' joins, leaves and new
// roles go to the alliance's chat as event rows (Chat.cs).
using System;
using System.Collections.Generic;

namespace GameServer
{
    /// <summary>An alliance with its members and the clubs asking to join.</summary>
    public class AllianceState
    {
        public selrizo.Alliance Info;
        public readonly List<selrizo.AllianceMemberInfo> Members = new List<selrizo.AllianceMemberInfo>();
        public readonly List<selrizo.AllianceAnticipantInfo> Anticipants = new List<selrizo.AllianceAnticipantInfo>();
        /// <summary>Whether the server's candidate has asked to join already.</summary>
        public bool Asked;
    }

    public partial class GameService
    {
        /// <summary>Pushes of alliances: a club asks to join (AllianceAnticipantInfo), its request is gone (common.Int64 player id).</summary>
        public const string AllianceAnticipantPush = "alliance_anticipant", AllianceAnticipantRemovedPush = "alliance_anticipant_removed";

        private Dictionary<long, AllianceState> _alliances;
        private long _lastAllianceId = 100;

        /// <summary>The alliances, the server's own made on first use: one full, one open, one that approves.</summary>
        public Dictionary<long, AllianceState> Alliances
        {
            get
            {
                if (_alliances != null)
                    return _alliances;
                _alliances = new Dictionary<long, AllianceState>();
                int full = MaxMembers(1);
                HeldAlliance(1, "Night Owls", full, false);
                HeldAlliance(2, "Harbour Kings", 3, false);
                HeldAlliance(3, "Mountain Goats", 2, true);
                return _alliances;
            }
        }

        private void HeldAlliance(long id, string title, int members, bool approval)
        {
            AllianceState s = new AllianceState { Info = NewAlliance(id, new selrizo.AllianceShort { title = title, motto = "Together we win", min_manager_level = 1, approval = approval, emblem = DefaultEmblem() }, 4) };
            for (int i = 0; i < members; i++)
                s.Members.Add(new selrizo.AllianceMemberInfo
                {
                    player_id = 800000 + id * 100 + i, display_name = title.Split(' ')[0] + " " + (i + 1), country_id = 4, level = 1,
                    manager_level = 5 + i % 3, points = 100 - i, vip_lvl = 0, role = i == 0 ? selrizo.AllianceRole.A_OWNER : selrizo.AllianceRole.A_MEMEBER,
                });
            s.Info.members = s.Members.Count;
            _alliances[id] = s;
        }

        private selrizo.Alliance NewAlliance(long id, selrizo.AllianceShort info, int country)
        {
            return new selrizo.Alliance
            {
                aliance_id = id, alliance_short = info, country_id = country, creation_date = Now, level = 1, place = id,
                ads = new selrizo.AllianceAds { ads_date = 0, ads_left_today = 1 },
            };
        }

        private selrizo.AllianceEmblem DefaultEmblem()
        {
            Dictionary<object, object> logo = GameData.Map(Data.Alliance["Logo"]);
            return new selrizo.AllianceEmblem { type = GameData.Int(logo, "Type"), background_color = GameData.Int(logo, "BackgroundColor"), first_color = GameData.Int(logo, "FirstColor"), second_color = GameData.Int(logo, "SecondColor") };
        }

        private int MaxMembers(int level)
        {
            Dictionary<object, object> p = GameData.Maps(Data.Alliance["Progress"]).Find(x => GameData.Int(x, "Level") == level);
            return GameData.Int(p, "MaxNumberOfMembers");
        }

        /// <summary>The alliance the user belongs to (not only asked to join), or null.</summary>
        private AllianceState MyAlliance(Account a)
        {
            selrizo.ProfileAlliance pa = a.Club.profile_alliance;
            return pa == null || pa.wait_for_approval || !Alliances.TryGetValue(pa.alliance_id, out AllianceState s) ? null : s;
        }

        private selrizo.AllianceMemberInfo Member(AllianceState s, long id)
        {
            return s.Members.Find(m => m.player_id == id);
        }

        private selrizo.AllianceMemberInfo MemberInfo(Account a, selrizo.AllianceRole role)
        {
            return new selrizo.AllianceMemberInfo
            {
                player_id = a.Profile.short_profile.profile_id, display_name = ClubName(a), country_id = a.Club.country_id, level = 1,
                manager_level = a.Club.manager_level, vip_lvl = a.Club.vip_level, role = role,
            };
        }

        private selrizo.FullAllianceInfo Full(AllianceState s, bool withAnticipants)
        {
            TodaysAds(s);
            selrizo.FullAllianceInfo info = new selrizo.FullAllianceInfo { alliance = s.Info };
            info.members.AddRange(s.Members);
            if (withAnticipants)
                info.anticipants.AddRange(s.Anticipants);
            return info;
        }

        /// <summary>Checks a title and motto against Alliance.yaml's lengths; null when they pass.</summary>
        private Refusal CheckTexts(selrizo.AllianceShort info, long except)
        {
            string title = (info.title ?? string.Empty).Trim();
            if (title.Length < GameData.Int(Data.Alliance, "TitleMinLength"))
                return new Refusal(selrizo.CommonError.TOO_SHORT_STRING);
            if (title.Length > GameData.Int(Data.Alliance, "TitleMaxLength") || (info.motto ?? string.Empty).Length > GameData.Int(Data.Alliance, "MottoLength"))
                return new Refusal(selrizo.CommonError.TOO_LONG_STRING);
            foreach (AllianceState s in Alliances.Values)
                if (s.Info.aliance_id != except && string.Equals(s.Info.alliance_short.title, title, StringComparison.OrdinalIgnoreCase))
                    return new Refusal(selrizo.AllianceError.ALLIANCE_ALREADY_EXISTS);
            info.title = title;
            info.motto = info.motto ?? string.Empty;
            return null;
        }

        /// <summary>create_alliance: a new alliance owned by the user, for its boosters, with the guild house and manager level of Alliance.yaml.</summary>
        private object CreateAlliance(Account a, selrizo.AllianceShort info)
        {
            if (a.Club.profile_alliance != null && a.Club.profile_alliance.alliance_id > 0 && !a.Club.profile_alliance.wait_for_approval)
                return new Refusal(selrizo.AllianceError.PLAYER_ALREADY_IN_ALLIANCE);
            Refusal texts = CheckTexts(info, 0);
            if (texts != null)
                return texts;
            foreach (Dictionary<object, object> dep in GameData.Maps(Data.Alliance["Dependencies"]))
            {
                if (a.Club.manager_level < GameData.Int(dep, "ManagerLevel"))
                    return new Refusal(selrizo.CommonError.LOW_MANAGER_LEVEL);
                if (BuildingLevel(a, GameData.Text(dep, "Building")) < GameData.Int(dep, "Level"))
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_BUILDING_LEVEL);
            }
            if (a.Club.boosters < GameData.Int(Data.Alliance, "BoosterPrice"))
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            a.Club.boosters -= GameData.Int(Data.Alliance, "BoosterPrice");
            WithdrawCandidacy(a);
            info.emblem = info.emblem ?? DefaultEmblem();
            AllianceState s = new AllianceState { Info = NewAlliance(++_lastAllianceId, info, a.Club.country_id) };
            s.Members.Add(MemberInfo(a, selrizo.AllianceRole.A_OWNER));
            s.Info.members = 1;
            Alliances[s.Info.aliance_id] = s;
            a.Club.profile_alliance = new selrizo.ProfileAlliance { alliance_id = s.Info.aliance_id, role = selrizo.AllianceRole.A_OWNER };
            a.Send("create_alliance", Full(s, true));
            CandidateAsks(s);
            return null;
        }

        /// <summary>A club the server plays asks to join an alliance that wants approval (once); its admins hear of it.</summary>
        private void CandidateAsks(AllianceState s)
        {
            if (s.Asked || !s.Info.alliance_short.approval)
                return;
            s.Asked = true;
            selrizo.AllianceAnticipantInfo c = new selrizo.AllianceAnticipantInfo { player_id = 700000 + s.Info.aliance_id, display_name = "Valley Rangers", country_id = 4, level = 1, manager_level = 5 };
            s.Anticipants.Add(c);
            foreach (Account m in Online(s, true))
                m.Send(AllianceAnticipantPush, c);
        }

        /// <summary>The members of an alliance who are online (only its owner and admins when <paramref name="admins"/>).</summary>
        private List<Account> Online(AllianceState s, bool admins)
        {
            List<Account> list = new List<Account>();
            foreach (Session session in _sfs.Sessions)
                if (session.State is Account a && a.Session == session && MyAlliance(a) == s
                    && (!admins || Member(s, a.Profile.short_profile.profile_id).role >= selrizo.AllianceRole.A_ADMIN))
                    list.Add(a);
            return list;
        }

        /// <summary>get_alliances: a page of the alliances, found by title or id, sorted by creation date or points.</summary>
        private object GetAlliances(Account a, selrizo.GetAlliancesRequest request)
        {
            List<selrizo.Alliance> found = new List<selrizo.Alliance>();
            foreach (AllianceState s in Alliances.Values)
                if ((request.id == 0 || s.Info.aliance_id == request.id)
                    && (string.IsNullOrEmpty(request.title) || s.Info.alliance_short.title.IndexOf(request.title, StringComparison.OrdinalIgnoreCase) >= 0))
                    found.Add(s.Info);
            Comparison<selrizo.Alliance> by = request.sort_property == selrizo.AllianceSortProperty.points
                ? (x, y) => x.points.CompareTo(y.points) : (Comparison<selrizo.Alliance>)((x, y) => x.creation_date.CompareTo(y.creation_date));
            found.Sort((x, y) => request.sort_order == common.SortOrder.DESC ? by(y, x) : by(x, y));
            // Pages count from 1, as the client asks for them.
            int size = request.items_per_page > 0 ? request.items_per_page : 20, skip = Math.Min(found.Count, Math.Max(0, request.page - 1) * size);
            selrizo.AllianceList list = new selrizo.AllianceList();
            list.alliances.AddRange(found.GetRange(skip, Math.Min(size, found.Count - skip)));
            return list;
        }

        /// <summary>get_alliance: an alliance with its members (and, for its own admins, the clubs asking to join).</summary>
        private object GetAlliance(Account a, common.Int64 id)
        {
            if (!Alliances.TryGetValue(id.value, out AllianceState s))
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            selrizo.AllianceMemberInfo me = MyAlliance(a) == s ? Member(s, a.Profile.short_profile.profile_id) : null;
            return Full(s, me != null && me.role >= selrizo.AllianceRole.A_ADMIN);
        }

        /// <summary>
        /// join_to_alliance: joins an alliance with room, at once or, when it wants approval, as a
        /// candidate; the owners the server plays approve at once (the member push follows).
        /// </summary>
        private object JoinToAlliance(Account a, common.Int64 id)
        {
            if (MyAlliance(a) != null)
                return new Refusal(selrizo.AllianceError.PLAYER_ALREADY_IN_ALLIANCE);
            if (!Alliances.TryGetValue(id.value, out AllianceState s))
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            if (s.Members.Count >= MaxMembers(s.Info.level))
                return new Refusal(selrizo.AllianceError.MAX_MEMBERS_LIMIT);
            if (a.Club.manager_level < s.Info.alliance_short.min_manager_level)
                return new Refusal(selrizo.CommonError.LOW_MANAGER_LEVEL);
            WithdrawCandidacy(a);
            bool approval = s.Info.alliance_short.approval;
            a.Club.profile_alliance = new selrizo.ProfileAlliance { alliance_id = s.Info.aliance_id, role = selrizo.AllianceRole.A_MEMEBER, wait_for_approval = approval };
            a.Send("join_to_alliance", new selrizo.JoinToAllianceResponse { alliace_id = s.Info.aliance_id, need_to_approval = approval });
            if (approval)
            {
                selrizo.AllianceMemberInfo owner = s.Members.Find(m => m.role == selrizo.AllianceRole.A_OWNER);
                if (owner == null || owner.player_id < 800000 || owner.player_id >= 900000)
                {
                    selrizo.AllianceAnticipantInfo c = new selrizo.AllianceAnticipantInfo { player_id = a.Profile.short_profile.profile_id, display_name = ClubName(a), country_id = a.Club.country_id, level = 1, manager_level = a.Club.manager_level };
                    s.Anticipants.Add(c);
                    foreach (Account m in Online(s, true))
                        m.Send(AllianceAnticipantPush, c);
                    return null;
                }
            }
            AddMember(s, a);
            return null;
        }

        /// <summary>A user's request to join another alliance is withdrawn: its admins hear of it.</summary>
        private void WithdrawCandidacy(Account a)
        {
            long id = a.Profile.short_profile.profile_id;
            foreach (AllianceState s in Alliances.Values)
                if (s.Anticipants.RemoveAll(c => c.player_id == id) > 0)
                    foreach (Account m in Online(s, true))
                        m.Send(AllianceAnticipantRemovedPush, new common.Int64 { value = id });
        }

        /// <summary>A user becomes a member: the members hear of it (the user too), and the event row goes to the alliance chat.</summary>
        private void AddMember(AllianceState s, Account a)
        {
            selrizo.AllianceMemberInfo member = MemberInfo(a, selrizo.AllianceRole.A_MEMEBER);
            s.Members.Add(member);
            s.Info.members = s.Members.Count;
            a.Club.profile_alliance = new selrizo.ProfileAlliance { alliance_id = s.Info.aliance_id, role = member.role };
            foreach (Account m in Online(s, false))
                m.Send("approve_joining_to_alliance", member);
            AllianceEvent(s, selrizo.AllianceEventType.MEMBER_JOIN, member);
        }

        /// <summary>
        /// leave_alliance: the user leaves (or, only waiting, withdraws the request); an owner hands the alliance to
        /// the next member, and the last one's alliance is gone.
        /// </summary>
        private object LeaveAlliance(Account a, common.NullDTO request)
        {
            AllianceState s = MyAlliance(a);
            if (s == null && a.Club.profile_alliance != null && a.Club.profile_alliance.wait_for_approval)
            {
                WithdrawCandidacy(a);
                a.Club.profile_alliance = null;
                return new common.NullDTO();
            }
            if (s == null)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            selrizo.AllianceMemberInfo me = Member(s, a.Profile.short_profile.profile_id);
            a.Club.profile_alliance = null;
            RemoveMember(s, me);
            if (s.Members.Count == 0)
                Alliances.Remove(s.Info.aliance_id);
            else if (me.role == selrizo.AllianceRole.A_OWNER)
                SetRole(s, s.Members[0], selrizo.AllianceRole.A_OWNER);
            return new common.NullDTO();
        }

        private void RemoveMember(AllianceState s, selrizo.AllianceMemberInfo member)
        {
            s.Members.Remove(member);
            s.Info.members = s.Members.Count;
            foreach (Account m in Online(s, false))
                m.Send("evict_alliance_member", new common.Int64 { value = member.player_id });
            AllianceEvent(s, selrizo.AllianceEventType.MEMBER_LEAVE, member);
        }

        private void SetRole(AllianceState s, selrizo.AllianceMemberInfo member, selrizo.AllianceRole role)
        {
            member.role = role;
            Account user = ByProfile(member.player_id);
            if (user != null && user.Club.profile_alliance != null)
                user.Club.profile_alliance.role = role;
            foreach (Account m in Online(s, false))
                m.Send("update_alliance_role", member);
            AllianceEvent(s, selrizo.AllianceEventType.MEMBER_ROLE_CHANGED, member);
        }

        private Refusal NotAllowed(Account a, AllianceState s, selrizo.AllianceRole least)
        {
            if (s == null)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            return Member(s, a.Profile.short_profile.profile_id).role < least ? new Refusal(selrizo.AllianceError.NOT_ENOUGHT_PERMISSIONS) : null;
        }

        /// <summary>update_alliance: the title, motto, level needed, approval and emblem, by the owner or an admin; pushed to the members.</summary>
        private object UpdateAlliance(Account a, selrizo.AllianceShort info)
        {
            AllianceState s = MyAlliance(a);
            Refusal refusal = NotAllowed(a, s, selrizo.AllianceRole.A_ADMIN) ?? CheckTexts(info, s.Info.aliance_id);
            if (refusal != null)
                return refusal;
            info.emblem = info.emblem ?? s.Info.alliance_short.emblem;
            s.Info.alliance_short = info;
            foreach (Account m in Online(s, false))
                if (m != a)
                    m.Send("update_alliance", s.Info);
            CandidateAsks(s);
            return s.Info;
        }

        /// <summary>update_alliance_role: the owner or an admin sets a member's role (under its own); the owner's role handed on makes the old owner an admin.</summary>
        private object UpdateAllianceRole(Account a, selrizo.ProfileAllianceRole request)
        {
            AllianceState s = MyAlliance(a);
            Refusal refusal = NotAllowed(a, s, selrizo.AllianceRole.A_ADMIN);
            if (refusal != null)
                return refusal;
            selrizo.AllianceMemberInfo me = Member(s, a.Profile.short_profile.profile_id), member = Member(s, request.profile_id);
            if (member == null || member == me || (member.role >= me.role) || (request.role > me.role) || (request.role == selrizo.AllianceRole.A_OWNER && me.role != selrizo.AllianceRole.A_OWNER))
                return new Refusal(selrizo.AllianceError.NOT_ENOUGHT_PERMISSIONS);
            if (request.role == selrizo.AllianceRole.A_OWNER)
                SetRole(s, me, selrizo.AllianceRole.A_ADMIN);
            SetRole(s, member, request.role);
            return null;
        }

        /// <summary>approve_joining_to_alliance: the owner or an admin takes a candidate in (room allowing) or turns it down.</summary>
        private object ApproveJoining(Account a, selrizo.ApproveJoiningToAlliance request)
        {
            AllianceState s = MyAlliance(a);
            Refusal refusal = NotAllowed(a, s, selrizo.AllianceRole.A_ADMIN);
            if (refusal != null)
                return refusal;
            selrizo.AllianceAnticipantInfo c = s.Anticipants.Find(x => x.player_id == request.player_id);
            if (c == null)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            if (request.reply == selrizo.ReplyToJoin.APPROVED && s.Members.Count >= MaxMembers(s.Info.level))
                return new Refusal(selrizo.AllianceError.MAX_MEMBERS_LIMIT);
            s.Anticipants.Remove(c);
            Account user = ByProfile(c.player_id);
            if (request.reply != selrizo.ReplyToJoin.APPROVED)
            {
                if (user != null)
                    user.Club.profile_alliance = null;
                foreach (Account m in Online(s, true))
                    m.Send(AllianceAnticipantRemovedPush, new common.Int64 { value = c.player_id });
                if (user != null)
                    user.Send(AllianceAnticipantRemovedPush, new common.Int64 { value = c.player_id });
                return null;
            }
            if (user != null)
            {
                AddMember(s, user);
                return null;
            }
            selrizo.AllianceMemberInfo member = new selrizo.AllianceMemberInfo { player_id = c.player_id, display_name = c.display_name, country_id = c.country_id, level = c.level, manager_level = c.manager_level, role = selrizo.AllianceRole.A_MEMEBER };
            s.Members.Add(member);
            s.Info.members = s.Members.Count;
            foreach (Account m in Online(s, false))
                m.Send("approve_joining_to_alliance", member);
            AllianceEvent(s, selrizo.AllianceEventType.MEMBER_JOIN, member);
            return null;
        }

        /// <summary>evict_alliance_member: the owner or an admin puts out a member of a lower role.</summary>
        private object EvictAllianceMember(Account a, common.Int64 id)
        {
            AllianceState s = MyAlliance(a);
            Refusal refusal = NotAllowed(a, s, selrizo.AllianceRole.A_ADMIN);
            if (refusal != null)
                return refusal;
            selrizo.AllianceMemberInfo member = Member(s, id.value);
            if (member == null || member.role >= Member(s, a.Profile.short_profile.profile_id).role)
                return new Refusal(selrizo.AllianceError.NOT_ENOUGHT_PERMISSIONS);
            Account user = ByProfile(id.value);
            if (user != null)
                user.Club.profile_alliance = null;
            RemoveMember(s, member);
            if (user != null && user != a)
                user.Send("evict_alliance_member", id);
            return null;
        }

        /// <summary>disband_alliance: the owner ends the alliance; every member hears of it.</summary>
        private object DisbandAlliance(Account a, common.NullDTO request)
        {
            AllianceState s = MyAlliance(a);
            Refusal refusal = NotAllowed(a, s, selrizo.AllianceRole.A_OWNER);
            if (refusal != null)
                return refusal;
            List<Account> online = Online(s, false);
            foreach (selrizo.AllianceMemberInfo m in s.Members)
            {
                Account user = ByProfile(m.player_id);
                if (user != null)
                    user.Club.profile_alliance = null;
            }
            Alliances.Remove(s.Info.aliance_id);
            common.Int64 id = new common.Int64 { value = s.Info.aliance_id };
            foreach (Account m in online)
                if (m != a)
                    m.Send("disband_alliance", id);
            return id;
        }

        /// <summary>
        /// give_ads: the owner or an admin posts a recruitment ad to the common chat, once a day, for Alliance.yaml's Ads price in
        /// boosters; the members online hear of the ads left (update_alliance), which the client reads from the alliance's info.
        /// </summary>
        private object GiveAds(Account a, selrizo.ChatRequest request)
        {
            AllianceState s = MyAlliance(a);
            Refusal refusal = NotAllowed(a, s, selrizo.AllianceRole.A_ADMIN);
            if (refusal != null)
                return refusal;
            long price = GameData.Int(GameData.Map(Data.Alliance["Ads"]), "Price");
            TodaysAds(s);
            if (s.Info.ads.ads_left_today <= 0)
                return new Refusal(selrizo.RejectedReason.NEXT_MATCH_TIME);
            if (a.Club.boosters < price)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            a.Club.boosters -= price;
            s.Info.ads.ads_left_today--;
            s.Info.ads.ads_date = Now;
            foreach (Account m in Online(s, false))
                m.Send("update_alliance", s.Info);
            return Broadcast(a, Ad(s, ChatLine(a, request.message)), null);
        }

        /// <summary>A new day gives the alliance its ad again, before the ads left are read or told.</summary>
        private void TodaysAds(AllianceState s)
        {
            if (s.Info.ads.ads_date / 86400000 < Now / 86400000)
                s.Info.ads.ads_left_today = 1;
        }

        private selrizo.ChatMessage Ad(AllianceState s, selrizo.CommonChatMessage line)
        {
            return new selrizo.ChatMessage
            {
                type = selrizo.ChatMessageType.ALLIANCE_ADS,
                ads_message = new selrizo.AdsChatMessage { common_message = line, alliance_id = s.Info.aliance_id, alliance_title = s.Info.alliance_short.title, min_manager_level = s.Info.alliance_short.min_manager_level, emblem = s.Info.alliance_short.emblem },
            };
        }

        /// <summary>After the login (AdsDue): a user with no alliance sees the recruitment ads of the server's alliances that have room.</summary>
        public void ShowAds(Account a)
        {
            if (MyAlliance(a) != null)
                return;
            foreach (AllianceState s in Alliances.Values)
                if (s.Info.aliance_id < 100 && s.Members.Count < MaxMembers(s.Info.level))
                    a.Send("chat", Ad(s, new selrizo.CommonChatMessage { sender_id = s.Members[0].player_id, sender_display_name = s.Members[0].display_name, text = s.Info.alliance_short.motto, date = Now, tshirt = new selrizo.Tshirt { type = 1 } }));
        }

        /// <summary>The account of a profile id, or null.</summary>
        private Account ByProfile(long profileId)
        {
            foreach (Account a in _accounts.Values)
                if (a.Profile.short_profile.profile_id == profileId)
                    return a;
            return null;
        }

        /// <summary>An event row (a member joined, left or got a role) in the alliance's chat.</summary>
        private void AllianceEvent(AllianceState s, selrizo.AllianceEventType type, selrizo.AllianceMemberInfo member)
        {
            selrizo.ChatMessage row = new selrizo.ChatMessage
            {
                type = selrizo.ChatMessageType.ALLIANCE_EVENT,
                alliance_event_message = new selrizo.AllianceEventMessage { alliance_id = s.Info.aliance_id, type = type, member_name = member.display_name, date = Now, tshirt = new selrizo.Tshirt { type = 1 }, new_role = member.role },
            };
            foreach (Account m in Online(s, false))
                m.Send("chat", row);
        }
    }
}
