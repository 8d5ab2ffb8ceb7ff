// Part of the game server stand-in: PvP tournaments of PvPTourParms.yaml (pvp_tournaments_list,
// pvp_tournaments_join, pvp_tournaments_leave, pvp_tournament_cooldown, pvp_tournament_get_state,
// debug_pvp_tournaments_schedule, pvp_tournament_unsubscribe, pvp_tournament_reset_backlog). Each
// tournament has clubs the server plays waiting in it; the user's entry fills its seats, so it
// starts at once: the schedule is pushed, then each of the user's matches as a line-up order and
// played as a PvP match (Pvp.cs), each not lost paying the rewards the client adds. The other
// matches of a stage are drawn when the user's ends.
using System;
using System.Collections.Generic;
using selrizo.pvp;

namespace GameServer
{
    /// <summary>A running knock-out tournament of one user.</summary>
    public class PvpTournament
    {
        public int Id;
        public int Stages;
        public readonly List<PvPTournamentParticipant> Participants = new List<PvPTournamentParticipant>();
        /// <summary>The final; its first_prev/second_prev lead back to the first stage.</summary>
        public PvPTournamentMatch Final;
    }

    public partial class GameService
    {
        /// <summary>Pushes of tournaments: its start (PvPTournamentSchedule), a match of the user (PvPTimeOrder at LINE_UP).</summary>
        public const string PvpTournamentStartPush = "pvp_tournament_start", PvpTournamentMatchPush = "pvp_tournament_match";
        /// <summary>pvp_tournaments_join answers: refused, tournaments off.</summary>
        public const int JoinRefused = -1, ToursDisabled = -2;

        private readonly Dictionary<long, PvpTournament> _tournaments = new Dictionary<long, PvpTournament>();

        private Dictionary<object, object> TourParm(int id)
        {
            return Data.PvpTournaments.Find(t => GameData.Int(t, "Id") == id);
        }

        private static Dictionary<object, object> TourParameters(Dictionary<object, object> parm)
        {
            return GameData.Map(GameData.Maps(parm["Tours"])[0]["Parameters"]);
        }

        /// <summary>pvp_tournaments_list: each tournament with its clubs: half its seats wait, all are taken while the user plays it.</summary>
        private object PvpTournamentsList(Account a, common.NullDTO request)
        {
            WaitingPvPTournaments list = new WaitingPvPTournaments();
            _tournaments.TryGetValue(a.Profile.short_profile.profile_id, out PvpTournament mine);
            foreach (Dictionary<object, object> t in Data.PvpTournaments)
            {
                int id = GameData.Int(t, "Id"), seats = GameData.Int(t, "Participants");
                list.tournaments.Add(new WaitingPvPTournament { id = id, participants_cnt = mine != null && mine.Id == id ? seats : seats / 2 });
            }
            return list;
        }

        /// <summary>
        /// pvp_tournaments_join: the entry, for its price in boosters, while its section takes
        /// entries, when the club meets the requirements, has won the tournaments it unlocks after,
        /// is in no other and waits out no cooldown or penalty. The answer is the id (or -1); the tournament then starts.
        /// </summary>
        private object PvpTournamentsJoin(Account a, common.Int32 id)
        {
            Dictionary<object, object> parm = TourParm(id.value);
            selrizo.PvPTournaments state = a.Detailed.pvp_tournaments;
            if (parm == null || !SectionOpen(GameData.Text(parm, "Section")) || state.state != selrizo.PvPTournaments.PvPTournamentState.NONE || state.mulct_end > Now
                || state.cooldowns.Exists(c => c.id == id.value && c.end_time > Now) || CurrentMatch(a) != null)
                return new common.Int32 { value = JoinRefused };
            Dictionary<object, object> req = GameData.Map(parm["Requirements"]);
            if (a.Club.manager_level < GameData.Int(req, "ManagerLevelMin") || (req.ContainsKey("ManagerLevelMax") && a.Club.manager_level > GameData.Int(req, "ManagerLevelMax"))
                || a.Club.vip_level < GameData.Int(req, "VipLevel") || a.Club.boosters < GameData.Int(parm, "EntryPrice"))
                return new common.Int32 { value = JoinRefused };
            foreach (object unlock in (List<object>)parm["UnlockTournament"])
                if (!state.won_tournaments.Exists(w => w.id == Convert.ToInt32(unlock) && w.cnt > 0))
                    return new common.Int32 { value = JoinRefused };
            ChargeBoosters(a, GameData.Int(parm, "EntryPrice"));
            // The cup entered has its cooldown (none running) in the login's data, where a restarted client finds its entry for it.
            if (!state.cooldowns.Exists(c => c.id == id.value))
                state.cooldowns.Add(new selrizo.Cooldown { id = id.value });
            state.state = selrizo.PvPTournaments.PvPTournamentState.WAIT;
            state.tournament_id = id.value;
            a.Send("pvp_tournaments_join", new common.Int32 { value = id.value });
            StartTournament(a, parm);
            return null;
        }

        /// <summary>
        /// Whether a section takes entries now: its tournaments open every PeriodBetweenTournaments
        /// seconds from StartDelayFromZero after midnight, for FillingTime seconds, as the client counts.
        /// </summary>
        private bool SectionOpen(string section)
        {
            Dictionary<object, object> s = GameData.Maps(Data.Section("PvPTourParms")["Sections"]).Find(x => GameData.Text(x, "Section") == section);
            int fromZero = (int)(Now / 1000 % 86400) - GameData.Int(s, "StartDelayFromZero");
            int period = GameData.Int(s, "PeriodBetweenTournaments");
            return (fromZero % period + period) % period <= GameData.Int(s, "FillingTime");
        }

        /// <summary>The seats are full: the bracket is drawn and pushed, and the user's first match ordered.</summary>
        private void StartTournament(Account a, Dictionary<object, object> parm)
        {
            PvpTournament t = new PvpTournament { Id = GameData.Int(parm, "Id"), Stages = GameData.Int(TourParameters(parm), "StageCount") };
            Team user = UserTeam(a);
            t.Participants.Add(new PvPTournamentParticipant { profile_id = user.profile_id, display_name = user.name, tshirt = user.tshirt });
            Random random = new Random(unchecked((int)user.profile_id * 13 + t.Id));
            for (int i = 1; i < GameData.Int(parm, "Participants"); i++)
                t.Participants.Add(new PvPTournamentParticipant
                {
                    profile_id = ++_lastOpponentId,
                    display_name = OpponentClubs[random.Next(OpponentClubs.Length)] + " " + i,
                    tshirt = new selrizo.Tshirt { type = 1 + i % 3, primary_color = random.Next(), secondary_color = unchecked((int)0xFFFFFFFF) },
                });
            int seat = 0;
            t.Final = Bracket(t, selrizo.Stage.FINAL, ref seat);
            _tournaments[user.profile_id] = t;
            a.Detailed.pvp_tournaments.state = selrizo.PvPTournaments.PvPTournamentState.PLAY;
            a.Send(PvpTournamentStartPush, Schedule(t));
            NextTournamentMatch(a, t, user);
        }

        /// <summary>A match of the bracket and those before it; the first stage takes the participants in order.</summary>
        private static PvPTournamentMatch Bracket(PvpTournament t, selrizo.Stage stage, ref int seat)
        {
            PvPTournamentMatch m = new PvPTournamentMatch { stage = stage, state = MatchState.NOT_STARTED, team1 = new TeamScore(), team2 = new TeamScore() };
            if ((int)stage == t.Stages)
            {
                m.team1.profile_id = t.Participants[seat++].profile_id;
                m.team2.profile_id = t.Participants[seat++].profile_id;
            }
            else
            {
                m.first_prev = Bracket(t, stage + 1, ref seat);
                m.second_prev = Bracket(t, stage + 1, ref seat);
            }
            return m;
        }

        private static PvPTournamentSchedule Schedule(PvpTournament t)
        {
            PvPTournamentSchedule s = new PvPTournamentSchedule { playoff = t.Final };
            s.participants.AddRange(t.Participants);
            return s;
        }

        /// <summary>The user's match not yet finished, nearest the first stage; null when out.</summary>
        private static PvPTournamentMatch UserMatch(PvPTournamentMatch m, long user)
        {
            if (m == null)
                return null;
            PvPTournamentMatch before = UserMatch(m.first_prev, user) ?? UserMatch(m.second_prev, user);
            if (before != null)
                return before;
            return m.state != MatchState.FINISHED && (m.team1.profile_id == user || m.team2.profile_id == user) ? m : null;
        }

        /// <summary>Orders the user's next match: a line-up order pushed, the match then as a PvP match.</summary>
        private void NextTournamentMatch(Account a, PvpTournament t, Team user)
        {
            PvPTournamentMatch m = UserMatch(t.Final, user.profile_id);
            if (m == null)
                return;
            m.state = MatchState.STARTED;
            StateTimeOrderPair order = StartMatch(a, user, selrizo.MatchType.PVP_TOURNAMENT, t.Id);
            PvpMatch match = CurrentMatch(a);
            long rival = m.team1.profile_id == user.profile_id ? m.team2.profile_id : m.team1.profile_id;
            PvPTournamentParticipant p = t.Participants.Find(x => x.profile_id == rival);
            match.Opponent.profile_id = rival;
            match.Opponent.name = p.display_name;
            match.Opponent.tshirt = p.tshirt;
            order.time_order.timeout_end = Now + GameData.Int(TourParameters(TourParm(t.Id)), "Delay") * 1000L;
            a.Send(PvpTournamentMatchPush, order.time_order);
        }

        /// <summary>
        /// The user's tournament match is over: its score goes in the bracket, the stage's other
        /// matches are drawn, the winners go on. The user goes on to the next match, or the
        /// tournament ends: league points for the stages won, the prize for a first win, the
        /// cooldown and, out of the cup, the results notice.
        /// </summary>
        private void TournamentMatchOver(Account a, PvpMatch match, TeamScore mine, TeamScore theirs)
        {
            long user = a.Profile.short_profile.profile_id;
            if (!_tournaments.TryGetValue(user, out PvpTournament t))
                return;
            PvPTournamentMatch m = UserMatch(t.Final, user);
            bool first = m.team1.profile_id == user;
            m.team1 = first ? mine : theirs;
            m.team2 = first ? theirs : mine;
            m.state = MatchState.FINISHED;
            Random random = new Random(unchecked((int)match.Id));
            PlayStage(t.Final, m.stage, random);
            bool won = Winner(m) == user;
            Dictionary<object, object> parm = TourParm(t.Id);
            if (won && m.stage != selrizo.Stage.FINAL)
            {
                a.Send("pvp_tournament_get_state", Schedule(t));
                NextTournamentMatch(a, t, match.User);
                return;
            }
            int points = 0;
            List<Dictionary<object, object>> prizes = GameData.Maps(TourParameters(parm)["StagePrizes"]);
            for (int stage = t.Stages; stage >= (int)m.stage + (won ? 0 : 1); stage--)
                points += GameData.Int(GameData.Map(prizes[t.Stages - stage]["Prize"]), "Points");
            selrizo.PvPTournaments state = a.Detailed.pvp_tournaments;
            if (won)
            {
                selrizo.WonTournament w = state.won_tournaments.Find(x => x.id == t.Id);
                if (w == null)
                    state.won_tournaments.Add(w = new selrizo.WonTournament { id = t.Id });
                if (++w.cnt == 1)
                    a.Club.boosters += GameData.Int(GameData.Map(parm["Prize"]), "Boosters");
            }
            AddLeaguePoints(a, points);
            state.cooldowns.RemoveAll(c => c.id == t.Id);
            state.cooldowns.Add(new selrizo.Cooldown { id = t.Id, end_time = Now + GameData.Int(parm, "CooldownMinutes") * 60000L });
            state.state = selrizo.PvPTournaments.PvPTournamentState.NONE;
            // The results notice at the login tells a user out of the cup (the client reads every one as that).
            if (!won)
                a.Detailed.login_notifications.tournament_notification = new selrizo.PvPTournamentNotification { tournament_id = t.Id, points = points, stage = m.stage };
            a.Send("pvp_tournament_get_state", Schedule(t));
            _tournaments.Remove(user);
        }

        /// <summary>A team's strength as the client counts it: its best goalkeeper and best ten others of the eleven, each at its level with the bonuses of its rarity and perks.</summary>
        private int Top11(Team team)
        {
            List<double> rarity = GameData.Numbers(Data.Section("PlayersProgress")["Bonus for rarity"]);
            List<double> perk = GameData.Numbers(Data.Section("PlayersProgress")["Bonus for perk level"]);
            List<int> keepers = new List<int>(), others = new List<int>();
            foreach (selrizo.Kicker k in team.main_kickers)
            {
                int level = k.level + (int)rarity[k.rarity];
                foreach (selrizo.Perk p in k.perks)
                    level += (int)perk[p.level - 1];
                (k.position == selrizo.Position.GK ? keepers : others).Add(level);
            }
            if (team.main_kickers.Count < StartingEleven || keepers.Count == 0 || others.Count < 10)
                return 0;
            keepers.Sort();
            others.Sort((x, y) => y.CompareTo(x));
            int skill = keepers[keepers.Count - 1];
            for (int i = 0; i < 10; i++)
                skill += others[i];
            return skill;
        }

        /// <summary>Draws the matches of a stage not played yet and moves the winners of finished matches on.</summary>
        private static void PlayStage(PvPTournamentMatch m, selrizo.Stage stage, Random random)
        {
            if (m == null)
                return;
            PlayStage(m.first_prev, stage, random);
            PlayStage(m.second_prev, stage, random);
            if (m.first_prev != null && m.first_prev.state == MatchState.FINISHED)
                m.team1.profile_id = Winner(m.first_prev);
            if (m.second_prev != null && m.second_prev.state == MatchState.FINISHED)
                m.team2.profile_id = Winner(m.second_prev);
            if (m.stage == stage && m.state != MatchState.FINISHED && m.team1.profile_id != 0 && m.team2.profile_id != 0)
            {
                m.team1.score = random.Next(0, 4);
                m.team2.score = random.Next(0, 4);
                m.team1.penalty = m.team2.penalty = -1;
                if (m.team1.score == m.team2.score)
                {
                    m.team1.penalty = random.Next(2, 6);
                    m.team2.penalty = m.team1.penalty + (random.Next(2) == 0 ? 1 : -1);
                }
                m.state = MatchState.FINISHED;
            }
        }

        private static long Winner(PvPTournamentMatch m)
        {
            int a = m.team1.score + Math.Max(m.team1.penalty, 0), b = m.team2.score + Math.Max(m.team2.penalty, 0);
            return a >= b ? m.team1.profile_id : m.team2.profile_id;
        }

        /// <summary>The user's club as a PvP team from the profile: its players, kit, tactics and roles.</summary>
        private Team UserTeam(Account a)
        {
            Team team = new Team
            {
                profile_id = a.Profile.short_profile.profile_id,
                country_id = a.Club.country_id,
                name = ClubName(a),
                tshirt = a.Detailed.tshirt,
                strategy = a.Detailed.strategy,
                roles = a.Club.roles,
                manager_level = a.Club.manager_level,
                vip_level = a.Club.vip_level,
            };
            team.main_kickers.AddRange(a.Detailed.kickers);
            return team;
        }

        /// <summary>pvp_tournaments_leave: leaves the tournament waited for or played; leaving a running one costs the LeavePvPTourMinutes penalty.</summary>
        private object PvpTournamentsLeave(Account a, common.NullDTO request)
        {
            selrizo.PvPTournaments state = a.Detailed.pvp_tournaments;
            if (state.state == selrizo.PvPTournaments.PvPTournamentState.NONE)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            if (state.state == selrizo.PvPTournaments.PvPTournamentState.PLAY)
                state.mulct_end = Now + Data.LeavePvpTourMinutes * 60000L;
            PvpMatch m = CurrentMatch(a);
            if (m != null && m.TournamentId >= 0)
                EndMatch(a, m);
            _tournaments.Remove(a.Profile.short_profile.profile_id);
            state.state = selrizo.PvPTournaments.PvPTournamentState.NONE;
            state.tournament_id = -1;
            return new common.NullDTO();
        }

        /// <summary>pvp_tournament_cooldown: ends a tournament's cooldown for the boosters its time left costs.</summary>
        private object PvpTournamentCooldown(Account a, common.Int32 id)
        {
            selrizo.Cooldown c = a.Detailed.pvp_tournaments.cooldowns.Find(x => x.id == id.value && x.end_time > Now);
            if (c == null)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            long cost = BoostCost((c.end_time - Now) / 1000.0);
            if (a.Club.boosters < cost)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, cost);
            c.end_time = Now;
            return id;
        }

        /// <summary>pvp_tournament_get_state (and debug_pvp_tournaments_schedule): the schedule of the user's tournament.</summary>
        private object PvpTournamentState(Account a, common.NullDTO request)
        {
            return _tournaments.TryGetValue(a.Profile.short_profile.profile_id, out PvpTournament t) ? Schedule(t) : (object)new Refusal(selrizo.RejectedReason.BAD_REQUEST);
        }

        /// <summary>pvp_tournament_unsubscribe: the user stops following a tournament that is over, whose results were seen, so they are no backlog.</summary>
        private object PvpTournamentUnsubscribe(Account a, common.NullDTO request)
        {
            if (a.Detailed.pvp_tournaments.state == selrizo.PvPTournaments.PvPTournamentState.NONE)
            {
                a.Detailed.pvp_tournaments.tournament_id = -1;
                a.Detailed.login_notifications.tournament_notification = null;
            }
            return null;
        }

        /// <summary>pvp_tournament_reset_backlog: the results notice has been shown.</summary>
        private object PvpTournamentResetBacklog(Account a, common.NullDTO request)
        {
            a.Detailed.login_notifications.tournament_notification = null;
            return null;
        }
    }
}
