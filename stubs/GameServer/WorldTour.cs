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
        /// and winning the final a first time pays the country's boosters.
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
