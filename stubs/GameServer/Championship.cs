// Part of the game server stand-in: the championship against the computer clubs of
// ChampionshipParms.yaml (generate_championship_schedule, complete_championship_tour,
// buy_championship_match). A season is a round robin of a division's clubs and the user's club; the
// user's match is generated on the device and its score comes here, the other matches of a tour
// are drawn from the clubs' skill. The championship lives in the profile (detailed.championship).
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        /// <summary>The user's club in a table, as the client names it (its shown name stands in for it).</summary>
        public const string PlayerPlaceholder = "%PLAYER%";
        /// <summary>Minutes to wait after a championship match, unless the next one is bought.</summary>
        public const int ChampionshipCooldownMinutes = 30;

        private List<Dictionary<object, object>> Divisions
        {
            get { return GameData.Maps(Data.Championship["Divisions"]); }
        }

        /// <summary>The user's club's name as other clubs see it.</summary>
        private static string ClubName(Account a)
        {
            return string.IsNullOrEmpty(a.Detailed.display_name) ? "FC " + a.Profile.short_profile.profile_id : a.Detailed.display_name;
        }

        /// <summary>
        /// generate_championship_schedule: the season under way, or a new one when there is none or
        /// the last is over: as the client's season-end screen tells, places 1-2 go a division up and
        /// places 7 and lower one down. The division's manager level holds for the first season.
        /// </summary>
        private object GenerateChampionship(Account a, common.NullDTO request)
        {
            selrizo.Championship c = a.Detailed.championship;
            if (c != null && !c.finished)
                return c;
            int lowest = 0;
            foreach (Dictionary<object, object> d in Divisions)
                lowest = Math.Max(lowest, GameData.Int(d, "Number"));
            int number = lowest;
            if (c != null)
            {
                int place = ChampionshipPlace(c);
                number = c.current_division_number;
                if (place <= 2)
                    number = Math.Max(1, number - 1);
                else if (place >= 7)
                    number = Math.Min(lowest, number + 1);
            }
            Dictionary<object, object> division = Divisions.Find(d => GameData.Int(d, "Number") == number);
            if (c == null && a.Club.manager_level < GameData.Int(division, "Manager level"))
                return new Refusal(selrizo.RejectedReason.NOT_ENOUGH_MANAGER_LEVEL);
            c = new selrizo.Championship { current_division_number = number, current_tour = 1 };
            List<string> clubs = new List<string> { PlayerPlaceholder };
            c.participants.Add(new selrizo.Participant { name = clubs[0], is_player = true });
            foreach (Dictionary<object, object> team in GameData.Maps(division["Teams"]))
            {
                clubs.Add(GameData.Text(team, "Name"));
                c.participants.Add(new selrizo.Participant { name = clubs[clubs.Count - 1] });
            }
            // Round robin: the first club stays, the others turn round it one place a tour.
            for (int tour = 1; tour < clubs.Count; tour++)
            {
                selrizo.Tour t = new selrizo.Tour { tour_number = tour };
                for (int i = 0; i < clubs.Count / 2; i++)
                    t.match.Add(new selrizo.Match { team0 = clubs[i], team1 = clubs[clubs.Count - 1 - i] });
                c.schedule.Add(t);
                clubs.Insert(1, clubs[clubs.Count - 1]);
                clubs.RemoveAt(clubs.Count - 1);
            }
            a.Detailed.championship = c;
            return c;
        }

        /// <summary>
        /// complete_championship_tour: the user's score of the current tour's match; the tour's other
        /// matches are played here, the table, the prize of the result and the wait for the next
        /// match follow. After the last tour the season ends with the prize of the user's place.
        /// </summary>
        private object CompleteChampionshipTour(Account a, selrizo.ChampionshipMatchResult result)
        {
            selrizo.Championship c = a.Detailed.championship;
            if (c == null || c.finished)
                return new Refusal(selrizo.RejectedReason.CHAMPIONSHIP_IS_NOT_STARTED);
            if (result.tour_number != c.current_tour)
                return new Refusal(selrizo.RejectedReason.WRONG_TOUR_NUMBER);
            if (!c.bought_match && c.next_match_time > Now)
                return new Refusal(selrizo.RejectedReason.NEXT_MATCH_TIME);
            string me = c.participants.Find(p => p.is_player).name;
            selrizo.Tour tour = c.schedule.Find(t => t.tour_number == c.current_tour);
            selrizo.Match mine = tour.match.Find(m => m.team0 == me || m.team1 == me);
            if (result.opponent_team_name != (mine.team0 == me ? mine.team1 : mine.team0) || result.self_team_score < 0 || result.opponent_team_score < 0)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            Dictionary<object, object> division = Divisions.Find(d => GameData.Int(d, "Number") == c.current_division_number);
            List<Dictionary<object, object>> teams = GameData.Maps(division["Teams"]);
            Random random = new Random(unchecked((int)a.Profile.short_profile.profile_id * 31 + c.current_tour));
            foreach (selrizo.Match m in tour.match)
            {
                if (m == mine)
                {
                    m.team0_score = mine.team0 == me ? result.self_team_score : result.opponent_team_score;
                    m.team1_score = mine.team0 == me ? result.opponent_team_score : result.self_team_score;
                }
                else
                {
                    int skill0 = GameData.Int(teams.Find(t => GameData.Text(t, "Name") == m.team0), "SkillSummand");
                    int skill1 = GameData.Int(teams.Find(t => GameData.Text(t, "Name") == m.team1), "SkillSummand");
                    m.team0_score = random.Next(0, 3) + (skill0 > skill1 ? random.Next(0, 2) : 0);
                    m.team1_score = random.Next(0, 3) + (skill1 > skill0 ? random.Next(0, 2) : 0);
                }
                Table(c.participants.Find(p => p.name == m.team0), m.team0_score, m.team1_score);
                Table(c.participants.Find(p => p.name == m.team1), m.team1_score, m.team0_score);
            }
            // The match pays what the client's result screen shows: the division's StagePrize of the result
            // (its Money, with the stadium parts' and the VIP rank's money bonus for a win, and its
            // ManagerExp), and the XP of the award against the opponent's strength (the skill of the
            // progression whose Level is the division's Skill, with the team's summand) times ExpMultiplier.
            int diff = result.self_team_score - result.opponent_team_score;
            Dictionary<object, object> prize = GameData.Map(GameData.Map(division["StagePrize"])[diff > 0 ? "Win" : diff == 0 ? "Draw" : "Loss"]);
            Dictionary<object, object> progression = GameData.Maps(Data.Championship["Progression"]).Find(p => GameData.Int(p, "Level") == GameData.Int(division, "Skill"));
            int top11 = GameData.Int(progression, "Skill") + GameData.Int(teams.Find(t => GameData.Text(t, "Name") == result.opponent_team_name), "SkillSummand");
            selrizo.Reward reward = Prize(a, new Dictionary<object, object>
            {
                ["Money"] = GameData.Int(prize, "Money") + (diff > 0 ? MoneyBonus(a) : 0),
                ["Exp"] = diff < 0 ? 0 : AwardXp(a, top11, (float)GameData.Number(Data.Championship, "ExpMultiplier"), diff > 0 ? 1f : 0.5f),
                ["ManagerExp"] = GameData.Int(prize, "ManagerExp"),
            }, null);
            c.current_tour++;
            // A match not bought was played after its wait ran out, which starts the count of bought matches again, as the client's does.
            if (!c.bought_match)
                c.refresh_cnt = 0;
            c.bought_match = false;
            c.next_match_time = Now + ChampionshipCooldownMinutes * 60000L;
            if (c.current_tour > c.schedule.Count)
            {
                c.finished = true;
                c.next_match_time = 0;
                int place = ChampionshipPlace(c);
                string key = place == 1 ? "First" : place == 2 ? "Second" : place >= c.participants.Count - 1 ? "Last" : "Other";
                Prize(a, GameData.Map(GameData.Map(progression["PlacePrize"])[key]), reward);
            }
            return new selrizo.CompleteChampionshipTourResponse { championship = c, reward = reward };
        }

        /// <summary>buy_championship_match: the next match at once, for the boosters of ChampionshipParms' RefreshPrices.</summary>
        private object BuyChampionshipMatch(Account a, common.NullDTO request)
        {
            selrizo.Championship c = a.Detailed.championship;
            if (c == null || c.finished)
                return new Refusal(selrizo.RejectedReason.CHAMPIONSHIP_IS_NOT_STARTED);
            if (c.bought_match)
                return new Refusal(selrizo.RejectedReason.ALREADY_HAS_BOUGHT_MATCH);
            if (c.next_match_time <= Now)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            List<object> prices = (List<object>)Data.Championship["RefreshPrices"];
            long price = Convert.ToInt64(prices[Math.Min(c.refresh_cnt, prices.Count - 1)]);
            if (a.Club.boosters < price)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, price);
            c.refresh_cnt++;
            c.bought_match = true;
            return c;
        }

        private static void Table(selrizo.Participant p, int scored, int allowed)
        {
            p.scored_goals += scored;
            p.allowed_goals += allowed;
            if (scored > allowed) { p.wins++; p.score += 3; }
            else if (scored == allowed) { p.draws++; p.score += 1; }
            else p.loses++;
        }

        /// <summary>The 1-based place of the user by points, then goal difference, ties ordered as the client's table orders them.</summary>
        private static int ChampionshipPlace(selrizo.Championship c)
        {
            List<selrizo.Participant> table = new List<selrizo.Participant>(c.participants);
            table.Sort((x, y) => x.score != y.score ? x.score.CompareTo(y.score) : (x.scored_goals - x.allowed_goals).CompareTo(y.scored_goals - y.allowed_goals));
            table.Reverse();
            return table.FindIndex(p => p.is_player) + 1;
        }

        /// <summary>
        /// Credits a prize of the parameters (Money, Exp, ManagerExp, Boosters) to the club and
        /// returns it as a Reward, added to <paramref name="to"/> when given.
        /// </summary>
        private selrizo.Reward Prize(Account a, Dictionary<object, object> prize, selrizo.Reward to)
        {
            selrizo.Reward r = to ?? new selrizo.Reward();
            a.Club.money += GameData.Int(prize, "Money");
            a.Club.xp += GameData.Int(prize, "Exp");
            AddManagerXp(a, GameData.Int(prize, "ManagerExp"));
            a.Club.boosters += GameData.Int(prize, "Boosters");
            r.money = Delta(a.Club.money, GameData.Int(prize, "Money") + (r.money == null ? 0 : r.money.delta));
            r.xp = Delta(a.Club.xp, GameData.Int(prize, "Exp") + (r.xp == null ? 0 : r.xp.delta));
            r.manager_xp = Delta(a.Club.manager_xp, GameData.Int(prize, "ManagerExp") + (r.manager_xp == null ? 0 : r.manager_xp.delta));
            r.boosters = Delta(a.Club.boosters, GameData.Int(prize, "Boosters") + (r.boosters == null ? 0 : r.boosters.delta));
            return r;
        }

        private static selrizo.Int64ValueAndDelta Delta(long value, long delta)
        {
            return new selrizo.Int64ValueAndDelta { value = value, delta = delta };
        }
    }
}
