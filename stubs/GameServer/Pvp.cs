// Part of the game server stand-in: PvP matches (join_pvp, leave_pvp, start_pvp_time, view_pvp_time,
// end_view_pvp_time, finish_pvp, restore_pvp_match), the league points and divisions of
// LeaguesInfo.yaml and the seasons (season_reward). The server pairs the user with a club it makes
// and plays that side plainly: its team stays as made, it is ready at once and views each half at
// once. Each half order carries both teams and a seed, from which the client generates the half.
using System;
using System.Collections.Generic;
using selrizo.pvp;

namespace GameServer
{
    /// <summary>A PvP match of a user against a club the server plays.</summary>
    public class PvpMatch
    {
        public long Id;
        public selrizo.MatchType Type;
        public Team User, Opponent;
        /// <summary>The last half ordered (LINE_UP before the first).</summary>
        public PvPState State;
        public readonly List<StateTimeOrderPair> Orders = new List<StateTimeOrderPair>();
        /// <summary>When the user began to view the last half (unix ms), -1 when not viewing.</summary>
        public long StartViewTime = -1;
        public bool Viewed;
        /// <summary>The tournament the match belongs to, -1 for a league match.</summary>
        public int TournamentId = -1;
    }

    public partial class GameService
    {
        /// <summary>Pushes of PvP: a technical result (common.Bool, true when the opponent lost), the time the next half starts (common.Int64, unix seconds), a league change (PvPLeague), a new season (PvpSeason), a season's end (NullDTO).</summary>
        public const string PvpTechResultPush = "pvp_tech_result", PvpPrepareTeamPush = "pvp_prepare_team",
            PvpLeaguePush = "pvp_league", PvpSeasonPush = "pvp_season", PvpSeasonEndPush = "pvp_season_end";
        public const int LineUpSeconds = 60, HalfTimeSeconds = 60, SeasonDays = 7;

        private static readonly string[] OpponentClubs = { "Red Lions", "Blue Falcons", "Green Wolves", "Golden Eagles", "Iron Bears", "Silver Sharks" };
        private readonly Dictionary<long, PvpMatch> _pvpMatches = new Dictionary<long, PvpMatch>();
        private long _lastMatchId = 5000, _lastOpponentId = 900000;

        /// <summary>Whether the server plays clubs against the users who search a league match; without them a search finds no opponent and waits until the user leaves it.</summary>
        public bool PvpClubsPlay = true;
        /// <summary>The profiles searching a league match with no opponent yet.</summary>
        public readonly HashSet<long> PvpSearches = new HashSet<long>();

        private PvpMatch CurrentMatch(Account a)
        {
            return _pvpMatches.TryGetValue(a.Profile.short_profile.profile_id, out PvpMatch m) ? m : null;
        }

        /// <summary>join_pvp: pairs the user's team with a club of its strength, while the server plays clubs; the reply is the line-up order.</summary>
        private object JoinPvp(Account a, Team team)
        {
            if (team.main_kickers.Count < StartingEleven)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            PvpMatch old = CurrentMatch(a);
            if (a.Detailed.pvp_league.mulct_end > Now || (old != null && (old.State != PvPState.LINE_UP || old.TournamentId >= 0)))
                return new Refusal(selrizo.RejectedReason.NEXT_MATCH_TIME);
            if (!PvpClubsPlay)
            {
                PvpSearches.Add(a.Profile.short_profile.profile_id);
                return null;
            }
            // A league match left at its line-up gives way to the new one.
            if (old != null)
                EndMatch(a, old);
            return StartMatch(a, team, selrizo.MatchType.PVP_LEAGUE, -1).time_order;
        }

        /// <summary>A new match against a club made for it, with its line-up order.</summary>
        private StateTimeOrderPair StartMatch(Account a, Team team, selrizo.MatchType type, int tournamentId)
        {
            team.profile_id = a.Profile.short_profile.profile_id;
            PvpMatch m = new PvpMatch { Id = ++_lastMatchId, Type = type, User = team, State = PvPState.LINE_UP, TournamentId = tournamentId };
            Random random = new Random(unchecked((int)m.Id * 7919));
            m.Opponent = OpponentTeam(team, random);
            _pvpMatches[team.profile_id] = m;
            a.Detailed.login_notifications.pvp_match_id_to_restore = m.Id;
            return Order(m, PvPState.LINE_UP, LineUpSeconds);
        }

        private StateTimeOrderPair Order(PvpMatch m, PvPState state, int secondsToStart)
        {
            PvPTimeOrder order = new PvPTimeOrder
            {
                match_id = m.Id,
                state = state,
                timeout_end = Now + secondsToStart * 1000L,
                first = m.User,
                second = m.Opponent,
                time_seed = new Random(unchecked((int)(m.Id * 31 + (int)state))).Next(),
            };
            StateTimeOrderPair pair = new StateTimeOrderPair { state = state, time_order = order };
            m.Orders.Add(pair);
            m.State = state;
            m.Viewed = false;
            return pair;
        }

        /// <summary>A club of eighteen players at the level of the user's team: its eleven in a 4-4-2, seven reserves.</summary>
        private Team OpponentTeam(Team user, Random random)
        {
            int level = 0;
            foreach (selrizo.Kicker k in user.main_kickers)
                level += k.level;
            level = Math.Max(1, level / Math.Max(1, user.main_kickers.Count));
            Team team = new Team
            {
                profile_id = ++_lastOpponentId,
                country_id = user.country_id,
                name = OpponentClubs[random.Next(OpponentClubs.Length)],
                tshirt = new selrizo.Tshirt { type = 2, primary_color = unchecked((int)0x1F4E9CFF), secondary_color = unchecked((int)0xFFFFFFFF), ternary_color = 0x000000FF },
                strategy = new selrizo.Strategy(),
                roles = new selrizo.TeamRoles(),
                manager_level = user.manager_level,
            };
            for (int i = 0; i < NewTeam.Length; i++)
            {
                selrizo.Kicker k = NewKicker(random, i + 1, NewTeam[i], user.country_id);
                k.level = level;
                selrizo.Skill s = k.skill;
                foreach (System.Reflection.PropertyInfo p in typeof(selrizo.Skill).GetProperties())
                    if (p.PropertyType == typeof(int) && p.CanWrite)
                        p.SetValue(s, (int)p.GetValue(s) * level / Math.Max(1, Data.TeamLevel));
                if (i < StartingEleven)
                {
                    k.current_position = k.saved_position = NewTeam[i];
                    team.main_kickers.Add(k);
                }
                else
                    team.reserve_kickers.Add(k);
            }
            // The forwards take the free kicks and penalties, the wide midfielders the corners.
            team.roles.free_kick_kicker_ids.AddRange(new[] { 10, 11 });
            team.roles.corner_kicker_ids.AddRange(new[] { 6, 9 });
            team.roles.penalty_kicker_ids.AddRange(new[] { 10, 11, 8, 7, 5 });
            return team;
        }

        /// <summary>
        /// leave_pvp: the user leaves the search, which the client also does once its opponent is
        /// found; a found match stays.
        /// </summary>
        private object LeavePvp(Account a, common.NullDTO request)
        {
            PvpSearches.Remove(a.Profile.short_profile.profile_id);
            return null;
        }

        /// <summary>
        /// start_pvp_time: the user's team for the next half (with its substitutions); the opponent
        /// is ready at once, so the reply is the half's order. A request without a team (an invalid
        /// line-up) loses the match technically.
        /// </summary>
        private object StartPvpTime(Account a, PvPTimeInfo info)
        {
            PvpMatch m = CurrentMatch(a);
            if (m == null || m.Id != info.match_id)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            if (info.team == null)
            {
                TechnicalResult(a, m, false);
                return null;
            }
            if (info.state <= m.State || info.state > PvPState.PENALTY)
                return new Refusal(selrizo.RejectedReason.WRONG_STAGE);
            info.team.profile_id = a.Profile.short_profile.profile_id;
            m.User = info.team;
            return Order(m, info.state, 0).time_order;
        }

        /// <summary>view_pvp_time: the user views a half; the opponent views it too, so the reply tells it is ready.</summary>
        private object ViewPvpTime(Account a, PvPTimeView view)
        {
            PvpMatch m = CurrentMatch(a);
            if (m == null || m.Id != view.match_id)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            m.StartViewTime = Now;
            m.Viewed = true;
            return view;
        }

        /// <summary>end_view_pvp_time: a half has been viewed; the push tells when the next one starts (the half-time break).</summary>
        private object EndViewPvpTime(Account a, PvPTimeView view)
        {
            PvpMatch m = CurrentMatch(a);
            if (m == null || m.Id != view.match_id)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            m.StartViewTime = -1;
            // The half's order then says when the next half starts, as a restore reads it.
            long start = Now / 1000 + HalfTimeSeconds;
            m.Orders[m.Orders.Count - 1].time_order.timeout_end = start * 1000;
            a.Send(PvpPrepareTeamPush, new common.Int64 { value = start });
            return null;
        }

        /// <summary>finish_pvp: the final score (penalties apart); league points or the tournament follow.</summary>
        private object FinishPvp(Account a, PvPTimeResult result)
        {
            PvpMatch m = CurrentMatch(a);
            if (m == null || m.Id != result.match_id || result.first_team_score == null || result.second_team_score == null)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            bool userFirst = result.first_team_score.profile_id == m.User.profile_id;
            TeamScore mine = userFirst ? result.first_team_score : result.second_team_score;
            TeamScore theirs = userFirst ? result.second_team_score : result.first_team_score;
            int diff = mine.score + Math.Max(mine.penalty, 0) - theirs.score - Math.Max(theirs.penalty, 0);
            MatchOver(a, m, diff, mine, theirs);
            return null;
        }

        /// <summary>
        /// The club the server plays leaves the match of the user of a login, as a user whose
        /// connection is lost would: the user wins it technically. False when the login is unknown
        /// or plays no match.
        /// </summary>
        public bool PvpOpponentLeaves(string login)
        {
            lock (_sfs.Sync)
            {
                Account a;
                if (!_accounts.TryGetValue(login, out a) || CurrentMatch(a) == null)
                    return false;
                TechnicalResult(a, CurrentMatch(a), true);
                return true;
            }
        }

        /// <summary>A technical result: pushed to the user, counted as a win or a loss.</summary>
        private void TechnicalResult(Account a, PvpMatch m, bool userWins)
        {
            a.Send(PvpTechResultPush, new common.Bool { value = userWins });
            MatchOver(a, m, userWins ? 3 : -3, new TeamScore { profile_id = m.User.profile_id, score = userWins ? 3 : 0, penalty = -1 },
                new TeamScore { profile_id = m.Opponent.profile_id, score = userWins ? 0 : 3, penalty = -1 });
        }

        private void MatchOver(Account a, PvpMatch m, int diff, TeamScore mine, TeamScore theirs)
        {
            EndMatch(a, m);
            MatchReward(a, m, diff);
            if (m.TournamentId >= 0)
                TournamentMatchOver(a, m, mine, theirs);
        }

        private void EndMatch(Account a, PvpMatch m)
        {
            _pvpMatches.Remove(a.Profile.short_profile.profile_id);
            a.Detailed.login_notifications.pvp_match_id_to_restore = 0;
        }

        /// <summary>
        /// The rewards of a PvP match (league or tournament) not lost, as the client adds them
        /// (AwardPlayerFriendlies), against the opponent's best eleven: rating from the PvP bonuses of the
        /// stadium parts built and of the VIP rank (a draw half), the money bonus for a win, the award's
        /// XP (a draw half).
        /// </summary>
        private void MatchReward(Account a, PvpMatch m, int diff)
        {
            if (diff < 0)
                return;
            float pvpFactor = 1f;
            foreach (selrizo.Building b in a.Detailed.buildings)
                for (int i = 1; Data.StadiumPart(b.id) != null && i <= b.level; i++)
                    pvpFactor += GameData.Int(GameData.Level(Data.StadiumPart(b.id), i), "PvpBonus") / 100f;
            Dictionary<object, object> rank = VipRank(a.Club.vip_level);
            float vipPvp = rank != null ? 1f + GameData.Int(rank, "RatingBonus") / 100f : 1f;
            int top11 = Top11(m.Opponent);
            AddLeaguePoints(a, (int)Math.Ceiling((float)Math.Pow(top11, 1.5f) * pvpFactor * vipPvp * (diff > 0 ? 1f : 0.5f) / 20));
            if (diff > 0)
                a.Club.money += MoneyBonus(a);
            a.Club.xp += AwardXp(a, top11, 1f, diff > 0 ? 1f : 0.5f);
        }

        /// <summary>Changes the league points (never below 0); a new division is pushed as PvPLeague.</summary>
        private void AddLeaguePoints(Account a, int delta)
        {
            selrizo.ProfilePvPLeague league = a.Detailed.pvp_league;
            league.points = Math.Max(0, league.points + delta);
            int leagueLevel = league.league_level, division = league.division_level;
            SetDivision(league);
            if (league.league_level != leagueLevel || league.division_level != division)
                a.Send(PvpLeaguePush, LeagueMessage(a));
        }

        /// <summary>Sets the league and division whose Minimum the points reach.</summary>
        private void SetDivision(selrizo.ProfilePvPLeague league)
        {
            foreach (Dictionary<object, object> l in Data.Leagues)
                foreach (Dictionary<object, object> d in GameData.Maps(l["Divisions"]))
                    if (league.points >= GameData.Int(d, "Minimum"))
                    {
                        league.league_level = GameData.Int(l, "League");
                        league.league_id = league.league_level;
                        league.division_level = GameData.Int(d, "Id");
                    }
        }

        /// <summary>The user's league with its members: the user and the clubs the server plays.</summary>
        private PvPLeague LeagueMessage(Account a)
        {
            selrizo.ProfilePvPLeague l = a.Detailed.pvp_league;
            PvPLeague league = new PvPLeague { league_id = l.league_id, league_level = l.league_level, division_level = l.division_level };
            league.members.Add(new PvPLeagueMember
            {
                profile_id = a.Profile.short_profile.profile_id, team_name = ClubName(a), tshirt = a.Detailed.tshirt,
                league_points = l.points, manager_level = a.Club.manager_level, vip_level = a.Club.vip_level,
            });
            for (int i = 0; i < OpponentClubs.Length; i++)
                league.members.Add(new PvPLeagueMember
                {
                    profile_id = 900000 - i - 1, team_name = OpponentClubs[i], tshirt = new selrizo.Tshirt { type = 2 },
                    league_points = Math.Max(0, l.points + 10 * (i - OpponentClubs.Length / 2)), manager_level = a.Club.manager_level,
                });
            return league;
        }

        /// <summary>get_pvp_league: the user's league.</summary>
        private object GetPvpLeague(Account a, common.NullDTO request)
        {
            return LeagueMessage(a);
        }

        /// <summary>At login: a season whose end has passed ends (season_change, and the push); season_reward then pays it.</summary>
        private void CheckSeason(Account a)
        {
            if (a.Profile.season_end_date > Now || a.Detailed.login_notifications.season_change)
                return;
            a.Detailed.login_notifications.season_change = true;
            a.Send(PvpSeasonEndPush, new common.NullDTO());
        }

        /// <summary>
        /// season_reward: the Completion reward of the division the season ended in; the points
        /// start the new season at the division's PointsForNextSeason; the new season and the
        /// league its points make are pushed.
        /// </summary>
        private object SeasonRewardFor(Account a, common.NullDTO request)
        {
            if (!a.Detailed.login_notifications.season_change)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            selrizo.ProfilePvPLeague league = a.Detailed.pvp_league;
            Dictionary<object, object> division = null;
            foreach (Dictionary<object, object> l in Data.Leagues)
                foreach (Dictionary<object, object> d in GameData.Maps(l["Divisions"]))
                    if (GameData.Int(l, "League") == league.league_level && GameData.Int(d, "Id") == league.division_level)
                        division = d;
            Dictionary<object, object> reward = GameData.Map(division["Reward"]);
            Dictionary<object, object> prize = GameData.Map(reward["Completion"]);
            selrizo.Reward r = Prize(a, new Dictionary<object, object>
            {
                { "Money", GameData.Int(prize, "Money") }, { "Exp", GameData.Int(prize, "Xp") },
                { "ManagerExp", GameData.Int(prize, "ManagerXp") }, { "Boosters", GameData.Int(prize, "Boosters") },
            }, null);
            league.points = GameData.Int(reward, "PointsForNextSeason");
            SetDivision(league);
            league.season_id++;
            a.Detailed.login_notifications.season_change = false;
            a.Profile.season_end_date = Now + SeasonDays * 24L * 3600 * 1000;
            a.Send(PvpSeasonPush, new PvpSeason { start_date = Now, finish_date = a.Profile.season_end_date });
            a.Send(PvpLeaguePush, LeagueMessage(a));
            return new SeasonReward { reward = r, points = league.points, league_level = league.league_level, division_level = league.division_level };
        }

        /// <summary>
        /// restore_pvp_match: the match under way after a restart, with its orders.
        /// </summary>
        private object RestorePvpMatch(Account a, common.Int64 matchId)
        {
            PvpMatch m = CurrentMatch(a);
            if (m == null || m.Id != matchId.value)
            {
                a.Detailed.login_notifications.pvp_match_id_to_restore = 0;
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            }
            // A line-up whose time has run out has gone on: the first half, with the team the user joined
            // with (those on no place in reserve), has been played since the line-up's end.
            if (m.State == PvPState.LINE_UP && m.Orders[0].time_order.timeout_end <= Now)
            {
                m.User.reserve_kickers.AddRange(m.User.main_kickers.FindAll(k => k.current_position == selrizo.Position.UNDEFINED_POSITION));
                m.User.main_kickers.RemoveAll(k => k.current_position == selrizo.Position.UNDEFINED_POSITION);
                Order(m, PvPState.FIRST_TIME, 0);
                m.StartViewTime = m.Orders[0].time_order.timeout_end;
                m.Viewed = true;
            }
            MatchRestore restore = new MatchRestore { type = m.Type, start_view_time = m.StartViewTime, need_send_request = !m.Viewed };
            restore.time_orders.AddRange(m.Orders);
            // The next half, awaited after the line-up and after a half viewed, stands as its order
            // without teams, timed when it starts: the client then prepares the team for it.
            if (m.State == PvPState.LINE_UP || (m.Viewed && m.StartViewTime < 0 && m.State < PvPState.PENALTY))
                restore.time_orders.Add(new StateTimeOrderPair
                {
                    state = m.State + 1,
                    time_order = new PvPTimeOrder { match_id = m.Id, state = m.State + 1, timeout_end = m.Orders[m.Orders.Count - 1].time_order.timeout_end },
                });
            return restore;
        }
    }
}
