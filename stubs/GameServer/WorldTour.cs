// Part of the game server stand-in: the world tour (complete_wt_stage). A country's cup is played on
// the device, stage by stage; each finished stage comes here with its result and the stage's
// matches, and the profile's world_tour keeps the cup in progress, the medals by country and the
// cups won. Zones, countries, stages, prizes and boosters come from WorldTourParms.yaml. A stage
// counts back from the final (0 the final, 1 the semi-final, ...), as the client sends it.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        /// <summary>
        /// complete_wt_stage: records a stage of the cup in progress (or the first stage of a new
        /// one). A cup ends with a loss or the final, and leaves its medal (1 gold ... 4 eighths);
        /// then each stage won beyond the best the club had reached in that country pays its prize,
        /// and winning the final a first time pays the country's boosters. Each match not lost pays
        /// its XP and money bonuses at once, as the client adds them.
        /// </summary>
        private object CompleteWtStage(Account a, selrizo.CompleteStageRequest request)
        {
            Dictionary<object, object> zone = Data.WorldTourZones.Find(z => GameData.Text(z, "Name") == request.zone);
            Dictionary<object, object> country = zone == null ? null : GameData.Maps(zone["Countries"]).Find(c => GameData.Int(c, "Country") == request.country);
            if (country == null)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            selrizo.WorldTour wt = a.Detailed.world_tour;
            if (a.Club.manager_level < GameData.Int(zone, "ManagerLevel"))
                return new Refusal(selrizo.RejectedReason.NOT_ENOUGH_MANAGER_LEVEL);
            if (GoldMedals(wt) < GameData.Int(zone, "Condition"))
                return new Refusal(selrizo.RejectedReason.NOT_ENOUGH_GOLD_MEDALS);
            int stages = GameData.Int(country, "Stages");
            selrizo.Tournament cup = wt.tournament;
            bool going = cup != null && !cup.finished && cup.country == request.country;
            if (request.stage != (going ? cup.stage - 1 : stages - 1) || request.stage < 0)
                return new Refusal(selrizo.RejectedReason.WRONG_STAGE);
            if (!going)
                wt.tournament = cup = new selrizo.Tournament { zone = request.zone, country = request.country };
            cup.stage = request.stage;
            selrizo.TournamentHistory history = new selrizo.TournamentHistory { stage = request.stage };
            history.match.AddRange(request.matches);
            cup.history.Add(history);
            wt.last_match_time = Now;
            // The match pays as the client pays it when not lost (a draw counts as won there), against the opponent's
            // strength: the country's skill with its team's summand and the stage's (listed from the first stage).
            selrizo.WTMatch mine = request.matches.Find(m => m.team0 == PlayerPlaceholder || m.team1 == PlayerPlaceholder);
            bool first = mine != null && mine.team0 == PlayerPlaceholder;
            if (mine != null && (first ? mine.score0 - mine.score1 : mine.score1 - mine.score0) >= 0)
            {
                a.Club.xp += AwardXp(a, GameData.Int(country, "Skill") + Convert.ToInt32(((List<object>)country["StageSkillSummands"])[stages - 1 - request.stage])
                    + GameData.Int(GameData.Maps(country["Teams"]).Find(t => GameData.Text(t, "Team") == (first ? mine.team1 : mine.team0)), "SkillSummand"), 1f, 1f);
                a.Club.money += MoneyBonus(a);
            }

            selrizo.CountryProgress progress = CountryMedal(wt, request.zone, request.country);
            // The best stage reached before, counted back from the final; the stages count when none.
            int best = progress.stage == 0 ? stages : progress.stage - 1;
            if (!request.isWon || request.stage == 0)
            {
                cup.finished = true;
                int won = request.isWon ? request.stage : request.stage + 1;
                // The cup's end pays each stage won beyond that best, as the client adds the prizes then.
                for (int stage = won; stage < best; stage++)
                    a.Club.money += Convert.ToInt64(((List<object>)country["StagePrizes"])[stages - 1 - stage]);
                if (won < stages && won < best)
                    progress.stage = won + 1;
                if (request.isWon)
                {
                    wt.win_tournaments++;
                    if (best > 0)
                        a.Club.boosters += GameData.Int(country, "Boosters");
                }
            }
            return wt;
        }

        /// <summary>
        /// The XP of a match as the client's award works it out against an opponent of strength top11
        /// (its best eleven's levels): ceil(top11^1.6 x the factors of the stadium parts' and the VIP
        /// rank's ExpBonus x multiplier / 10 x share), from four digits up rounded up to three.
        /// </summary>
        private int AwardXp(Account a, int top11, float multiplier, float share)
        {
            Dictionary<object, object> rank = VipRank(a.Club.vip_level) ?? new Dictionary<object, object>();
            float stadium = 1f;
            foreach (selrizo.Building b in a.Detailed.buildings)
                for (int level = 1; Data.StadiumPart(b.id) != null && level <= b.level; level++)
                    stadium += GameData.Int(GameData.Level(Data.StadiumPart(b.id), level), "ExpBonus") / 100f;
            int xp = (int)Math.Ceiling((float)Math.Pow(top11, 1.6f) * stadium * (1f + GameData.Int(rank, "XpBonus") / 100f) * multiplier / 10 * share);
            int unit = xp < 1000 ? 1 : (int)Math.Pow(10, (int)Math.Log10(xp) - 2);
            return (xp + unit - 1) / unit * unit;
        }

        /// <summary>The money bonus of a match won: the stadium parts' and the VIP rank's MoneyBonus.</summary>
        private long MoneyBonus(Account a)
        {
            long money = GameData.Int(VipRank(a.Club.vip_level) ?? new Dictionary<object, object>(), "MoneyBonus");
            foreach (selrizo.Building b in a.Detailed.buildings)
                for (int level = 1; Data.StadiumPart(b.id) != null && level <= b.level; level++)
                    money += GameData.Int(GameData.Level(Data.StadiumPart(b.id), level), "MoneyBonus");
            return money;
        }

        /// <summary>The medal entry of a country, made when the club has none there yet.</summary>
        private static selrizo.CountryProgress CountryMedal(selrizo.WorldTour wt, string zoneName, int country)
        {
            selrizo.Zone zone = wt.zones.Find(z => z.zone == zoneName);
            if (zone == null)
                wt.zones.Add(zone = new selrizo.Zone { zone = zoneName });
            selrizo.CountryProgress progress = zone.country_progress.Find(c => c.coutryCode == country);
            if (progress == null)
                zone.country_progress.Add(progress = new selrizo.CountryProgress { coutryCode = country });
            return progress;
        }

        private static int GoldMedals(selrizo.WorldTour wt)
        {
            int gold = 0;
            foreach (selrizo.Zone z in wt.zones)
                gold += z.country_progress.FindAll(c => c.stage == 1).Count;
            return gold;
        }
    }
}
