// Part of the game server stand-in: the master class (mc_start, mc_boost, mc_result, mc_complete).
// A veteran trains a player for a new position (a combination), a perk or a talent point: prices
// in union points and times come from MasterClass.yaml, the choices from PlayersProgress.yaml
// (PositionCombination, Perks), the veterans from Specialists.yaml.
using System;
using System.Collections.Generic;

namespace GameServer
{
    public partial class GameService
    {
        private Dictionary<object, object> MasterClassParms { get { return Data.Section("MasterClass", "MasterClass"); } }

        private Dictionary<object, object> Course(selrizo.MasterClassType type)
        {
            string key = type == selrizo.MasterClassType.POSITION_TRAINING ? "PositionTraining" : type == selrizo.MasterClassType.PERK_TRAINING ? "PerkTraining" : "TalentTraining";
            return GameData.Map(GameData.Map(MasterClassParms["Trainings"])[key]);
        }

        /// <summary>The course's entry for the player ({Time, PriceCoeff}): by his perk levels or his talent; null when he can take it no more.</summary>
        private Dictionary<object, object> CourseLevel(selrizo.MasterClassType type, selrizo.Kicker k)
        {
            Dictionary<object, object> course = Course(type);
            if (type == selrizo.MasterClassType.POSITION_TRAINING)
                return new Dictionary<object, object> { { "Time", course["Time"] } };
            int perks = 0;
            foreach (selrizo.Perk p in k.perks)
                perks += p.level;
            return GameData.Maps(course["Time"]).Find(t => type == selrizo.MasterClassType.PERK_TRAINING
                ? GameData.Int(t, "Perks") == perks
                : GameData.Int(t, "Talent") == k.talent && GameData.Int(t, "Time") != -1);
        }

        /// <summary>Positions a player of this position may learn (PositionCombination's Allowed positions).</summary>
        private List<selrizo.Position> AllowedPositions(selrizo.Kicker k)
        {
            Dictionary<object, object> allowed = GameData.Map(GameData.Map(Progress["PositionCombination"])["Allowed positions"]);
            List<selrizo.Position> list = new List<selrizo.Position>();
            if (allowed.TryGetValue(((Library11x11.Positions)(int)k.position).ToString(), out object names))
                foreach (object name in (List<object>)names)
                    list.Add((selrizo.Position)(int)Enum.Parse(typeof(Library11x11.Positions), name.ToString()));
            return list;
        }

        /// <summary>
        /// mc_start: a course for a player without one, while a veteran is free, for the union
        /// points of the player's talent × the course's coefficients × the veteran's discount.
        /// </summary>
        private object StartMasterClass(Account a, selrizo.MasterClassStartRequest request)
        {
            selrizo.Kicker k = Kicker(a, request.kicker_id);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (k.master_class != null)
                return new Refusal(selrizo.TrainingError.KICKER_ALREADY_IN_TRAINING);
            Refusal closed = Unmet(a, MasterClassParms["Dependencies"]) ?? Unmet(a, Course(request.type).TryGetValue("Dependencies", out object deps) ? deps : null);
            if (closed != null)
                return closed;
            if (request.type == selrizo.MasterClassType.POSITION_TRAINING)
            {
                if (k.combination != selrizo.Position.UNDEFINED_POSITION)
                    return new Refusal(selrizo.TrainingError.ALREADY_HAS_COMBINATION);
                if (AllowedPositions(k).Count == 0)
                    return new Refusal(selrizo.TrainingError.LIST_OF_ALLOWED_POSITIONS_IS_EMPTY);
            }
            Dictionary<object, object> level = CourseLevel(request.type, k);
            if (level == null)
                return new Refusal(request.type == selrizo.MasterClassType.PERK_TRAINING ? selrizo.TrainingError.REACHED_MAX_PERKS_CNT : selrizo.TrainingError.REACHED_MAX_TALENT);
            long now = Now;
            if (a.Detailed.kickers.FindAll(x => x.master_class != null && x.master_class.masterClassEndDate > now).Count >= SpecialistValue(a, "VETERAN", "MasterClassesAtTheSameTime"))
                return new Refusal(selrizo.RejectedReason.NOT_ENOUGHT_SPECIALISTS);
            double basePrice = 0;
            foreach (object pair in (List<object>)MasterClassParms["BaseTalentPrices"])
                if (Convert.ToInt32(((List<object>)pair)[0]) == k.talent)
                    basePrice = Convert.ToDouble(((List<object>)pair)[1]);
            double coeff = level.ContainsKey("PriceCoeff") ? GameData.Number(level, "PriceCoeff") : 1;
            long price = RoundDown3(Math.Floor(basePrice * coeff * GameData.Number(Course(request.type), "PriceCoeff") * Discount(a, "VETERAN")));
            if (a.Club.union_points < price)
                return new Refusal((int)selrizo.CommonError.NOT_ENOUGH_MONEY, "not enough union points");
            a.Club.union_points -= price;
            k.master_class = new selrizo.MasterClass { masterClassType = request.type, masterClassEndDate = now + Duration(a, GameData.Int(level, "Time")) };
            a.Offers.Remove(k.id);
            Did(a, "MASTERCLASS", 1);
            return new selrizo.MasterClassStartResponse { kicker_id = k.id, type = request.type, end_time = k.master_class.masterClassEndDate };
        }

        /// <summary>mc_boost: ends a course at once, for the boosters of its time left × the course's SkipMultiplier.</summary>
        private object BoostMasterClass(Account a, common.Int32 id)
        {
            selrizo.Kicker k = Kicker(a, id.value);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (k.master_class == null || k.master_class.masterClassEndDate <= Now)
                return new Refusal(selrizo.TrainingError.KICKER_TRAINING_NOT_IN_PROGRESS);
            long cost = (long)(BoostCost((k.master_class.masterClassEndDate - Now) / 1000.0) * GameData.Number(Course(k.master_class.masterClassType), "SkipMultiplier"));
            if (a.Club.boosters < cost)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, cost);
            k.master_class.masterClassEndDate = Now;
            return id;
        }

        /// <summary>
        /// mc_result: what a finished course offers: the positions the player may learn (all of
        /// them from the talent MinTalentToChoose, else one drawn), or up to three perks of his
        /// position, each a level above his own.
        /// </summary>
        private object MasterClassResult(Account a, common.Int32 id)
        {
            selrizo.Kicker k = Kicker(a, id.value);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (k.master_class == null)
                return new Refusal(selrizo.TrainingError.NOT_MASTER_CLASS_FOR_COMPLETION);
            if (k.master_class.masterClassEndDate > Now)
                return new Refusal(selrizo.TrainingError.NOT_YET_FINISHED_MASTER_CLASS);
            if (a.Offers.TryGetValue(k.id, out selrizo.MasterClassResult offer))
                return offer;
            offer = new selrizo.MasterClassResult { kicker_id = k.id };
            Random random = new Random(unchecked((int)Now ^ k.id));
            if (k.master_class.masterClassType == selrizo.MasterClassType.POSITION_TRAINING)
            {
                List<selrizo.Position> allowed = AllowedPositions(k);
                if (k.talent >= GameData.Int(GameData.Map(Progress["PositionCombination"]), "Min talent to choose"))
                    offer.combinations.AddRange(allowed);
                else
                    offer.combinations.Add(allowed[random.Next(allowed.Count)]);
            }
            else if (k.master_class.masterClassType == selrizo.MasterClassType.PERK_TRAINING)
            {
                Dictionary<object, object> byPosition = GameData.Map(GameData.Map(Progress["Perks"])["Positions"]);
                int maxLevel = GameData.Numbers(Data.Section("PlayersProgress")["Bonus for perk level"]).Count;
                List<selrizo.Perk> candidates = new List<selrizo.Perk>();
                if (byPosition.TryGetValue(((Library11x11.Positions)(int)k.position).ToString(), out object names))
                    foreach (object name in (List<object>)names)
                    {
                        selrizo.PerkType type = (selrizo.PerkType)Enum.Parse(typeof(selrizo.PerkType), name.ToString());
                        selrizo.Perk own = k.perks.Find(p => p.type == type);
                        if (own == null || own.level < maxLevel)
                            candidates.Add(new selrizo.Perk { type = type, level = own == null ? 1 : own.level + 1 });
                    }
                while (candidates.Count > 0 && offer.perks.Count < 3)
                {
                    int i = random.Next(candidates.Count);
                    offer.perks.Add(candidates[i]);
                    candidates.RemoveAt(i);
                }
            }
            a.Offers[k.id] = offer;
            return offer;
        }

        /// <summary>mc_complete: the finished course gives the chosen combination or perk (one of those offered), or a talent point.</summary>
        private object CompleteMasterClass(Account a, selrizo.MasterClassComplete request)
        {
            selrizo.Kicker k = Kicker(a, request.kicker_id);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (k.master_class == null)
                return new Refusal(selrizo.TrainingError.NOT_MASTER_CLASS_FOR_COMPLETION);
            if (k.master_class.masterClassEndDate > Now)
                return new Refusal(selrizo.TrainingError.NOT_YET_FINISHED_MASTER_CLASS);
            a.Offers.TryGetValue(k.id, out selrizo.MasterClassResult offer);
            switch (k.master_class.masterClassType)
            {
                case selrizo.MasterClassType.POSITION_TRAINING:
                    if (offer == null || !offer.combinations.Contains(request.combination))
                        return new Refusal(selrizo.TrainingError.NOT_ALLOWED_COMBINATION);
                    k.combination = request.combination;
                    break;
                case selrizo.MasterClassType.PERK_TRAINING:
                    if (offer == null || request.perk == null || !offer.perks.Exists(p => p.type == request.perk.type && p.level == request.perk.level))
                        return new Refusal(selrizo.TrainingError.NOT_ALLOWED_COMBINATION);
                    selrizo.Perk own = k.perks.Find(p => p.type == request.perk.type);
                    if (own != null)
                        own.level = request.perk.level;
                    else
                        k.perks.Add(new selrizo.Perk { type = request.perk.type, level = request.perk.level });
                    break;
                default:
                    k.talent++;
                    break;
            }
            k.master_class = null;
            a.Offers.Remove(k.id);
            return k;
        }
    }
}
