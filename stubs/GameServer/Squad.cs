// Part of the game server stand-in: the squad (save_arrangement, update_team_arrangement,
// update_team_tactics, update_team_roles, refresh_team_stamina, refresh_kicker_stamina,
// update_kicker, update_kickers, training, tutorial_training, boost_training, sell_kicker, heal_kicker_injury). Training levels,
// times and XP costs, stamina prices and healing prices come from Assets/Parameters
// (PlayersProgress.yaml, Specialists.yaml, Injuries.yaml, Buildings.yaml, VipRanks.yaml), priced as
// the client prices them; trainings and injuries end with time, and stamina comes back with time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
    public partial class GameService
    {
        public const int MaxStamina = 100, MinSquadToSell = 14;

        private Dictionary<object, object> Progress { get { return Data.Section("PlayersProgress", "Progress"); } }

        /// <summary>save_arrangement: each listed player's default and saved position.</summary>
        private object SaveArrangement(Account a, selrizo.SaveArrangementRequest request)
        {
            foreach (selrizo.KickerArrangement ka in request.arrangement)
                if (Kicker(a, ka.kicker_id) == null)
                    return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            foreach (selrizo.KickerArrangement ka in request.arrangement)
            {
                selrizo.Kicker k = Kicker(a, ka.kicker_id);
                k.default_position = ka.default_position;
                k.saved_position = k.current_position = ka.saved_position;
            }
            return request;
        }

        /// <summary>update_team_arrangement: the scheme, eleven positions and more.</summary>
        private object UpdateArrangement(Account a, selrizo.Arrangement request)
        {
            if (request.positions.Count < StartingEleven)
                return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
            a.Club.arrangement = request;
            return request;
        }

        private object UpdateTactics(Account a, selrizo.Strategy request)
        {
            a.Detailed.strategy = request;
            return request;
        }

        /// <summary>update_team_roles: set-piece takers, each a player of the squad or -1 (none).</summary>
        private object UpdateRoles(Account a, selrizo.TeamRoles request)
        {
            List<int> ids = new List<int>(request.free_kick_kicker_ids);
            ids.AddRange(request.corner_kicker_ids);
            ids.AddRange(request.penalty_kicker_ids);
            if (ids.Exists(id => id != -1 && Kicker(a, id) == null))
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            a.Club.roles = request;
            return request;
        }

        /// <summary>refresh_team_stamina: every uninjured player back to full stamina, at the day's next price.</summary>
        private object RefreshTeamStamina(Account a, common.NullDTO request)
        {
            long price = (long)GameData.At(GameData.Numbers(Progress["RefreshStaminaPrices"]), a.Club.stamina_refresh_count);
            if (a.Club.boosters < price)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, price);
            a.Club.stamina_refresh_count++;
            foreach (selrizo.Kicker k in a.Detailed.kickers)
                if (k.injury == selrizo.InjuryType.NONE || k.injury == 0)
                    k.stamina = MaxStamina;
            return request;
        }

        /// <summary>refresh_kicker_stamina: one player back to full stamina, priced by the band his stamina is in.</summary>
        private object RefreshKickerStamina(Account a, common.Int32 id)
        {
            selrizo.Kicker k = Kicker(a, id.value);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            List<double> prices = GameData.Numbers(Progress["InstantRecoveryBoosterPrice"]), borders = GameData.Numbers(Progress["StaminaThresholds"]);
            long price = k.stamina < borders[0] ? (long)prices[0] : k.stamina < borders[1] ? (long)prices[1] : k.stamina < MaxStamina ? (long)prices[2] : 0;
            if (a.Club.boosters < price)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, price);
            k.stamina = MaxStamina;
            return k;
        }

        /// <summary>update_kicker: skill points spent; no skill may fall, and no more points than the player has.</summary>
        private object UpdateKicker(Account a, selrizo.UpdateKicker request)
        {
            selrizo.Kicker k = Kicker(a, request.kicker_id);
            if (k == null || request.skill == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            int[] was = Skills(k.skill, k.position), now = Skills(request.skill, k.position);
            int spent = 0;
            for (int i = 0; i < was.Length; i++)
            {
                if (now[i] < was[i])
                    return new Refusal(selrizo.RejectedReason.BAD_REQUEST);
                spent += now[i] - was[i];
            }
            if (spent > k.skill_points)
                return new Refusal(selrizo.TrainingError.NOT_ENOUGH_SKILL_POINTS);
            k.skill_points -= spent;
            selrizo.Skill s = k.skill;
            if (k.position == selrizo.Position.GK)
            {
                s.one_on_one = request.skill.one_on_one;
                s.reaction = request.skill.reaction;
                s.gk_technical = request.skill.gk_technical;
                s.positioning = request.skill.positioning;
            }
            else
            {
                s.tackling = request.skill.tackling;
                s.passing = request.skill.passing;
                s.shooting = request.skill.shooting;
                s.dribbling = request.skill.dribbling;
            }
            s.athleticism = request.skill.athleticism;
            return k;
        }

        /// <summary>The skills a player of the position has: a keeper's four or a field player's four, and athleticism.</summary>
        private static int[] Skills(selrizo.Skill s, selrizo.Position position)
        {
            return position == selrizo.Position.GK
                ? new[] { s.one_on_one, s.reaction, s.gk_technical, s.positioning, s.athleticism }
                : new[] { s.tackling, s.passing, s.shooting, s.dribbling, s.athleticism };
        }

        /// <summary>
        /// training: the next level of a player, for the XP of his level's threshold (less the talent
        /// and coach discounts) and a free coach; it ends after the threshold's TrainingTime.
        /// </summary>
        private object Training(Account a, common.Int32 id)
        {
            selrizo.Kicker k = Kicker(a, id.value);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (k.training_end_date != 0)
                return new Refusal(selrizo.TrainingError.KICKER_ALREADY_IN_TRAINING);
            Dictionary<object, object> threshold = Threshold(k.level);
            if (threshold == null)
                return new Refusal(selrizo.CommonError.MAX_LEVEL);
            Dictionary<object, object> gate = Threshold(k.level - k.talent + 2);
            if (gate != null && a.Club.manager_level < GameData.Int(gate, "ManagerLevel"))
                return new Refusal(selrizo.CommonError.LOW_MANAGER_LEVEL);
            if (a.Detailed.kickers.FindAll(x => x.training_end_date != 0).Count >= SpecialistValue(a, "COACH", "TrainingsAtTheSameTime"))
                return new Refusal(selrizo.TrainingError.NOT_ENOUGH_COACHES);
            long cost = TrainCost(a, k.level, k.talent);
            if (a.Club.xp < cost)
                return new Refusal(selrizo.CommonError.LOW_XP);
            a.Club.xp -= cost;
            k.training_end_date = Now + Duration(a, GameData.Int(threshold, "TrainingTime"));
            Did(a, "TRAINING", 1);
            return new selrizo.LevelUpResponse { id = k.id, level = k.level, end_time = k.training_end_date };
        }

        /// <summary>tutorial_training: the tutorial's training, asked and paid as a training but over at once.</summary>
        private object TutorialTraining(Account a, common.Int32 id)
        {
            object started = Training(a, id);
            if (!(started is selrizo.LevelUpResponse))
                return started;
            selrizo.Kicker k = Kicker(a, id.value);
            EndTraining(a, k);
            return k;
        }

        /// <summary>boost_training: ends a training at once, for the boosters its time left costs.</summary>
        private object BoostTraining(Account a, common.Int32 id)
        {
            selrizo.Kicker k = Kicker(a, id.value);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (k.training_end_date == 0)
                return new Refusal(selrizo.TrainingError.KICKER_TRAINING_NOT_IN_PROGRESS);
            long cost = BoostCost((k.training_end_date - Now) / 1000.0);
            if (a.Club.boosters < cost)
                return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
            ChargeBoosters(a, cost);
            EndTraining(a, k);
            return k;
        }

        /// <summary>A training over: one level up and the level's skill points to spend; the price stays, as the client's own end of a training keeps it.</summary>
        private void EndTraining(Account a, selrizo.Kicker k)
        {
            k.level++;
            k.skill_points += (k.level - 1) * 3 + 6;
            k.training_end_date = 0;
        }

        /// <summary>sell_kicker: the player leaves for his price; a squad keeps 14 players and a keeper, and no injured player is sold.</summary>
        private object SellKicker(Account a, common.Int32 id)
        {
            selrizo.Kicker k = Kicker(a, id.value);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (a.Detailed.kickers.Count < MinSquadToSell)
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "players_count_low");
            if (k.position == selrizo.Position.GK && a.Detailed.kickers.FindAll(x => x.position == selrizo.Position.GK).Count < 2)
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "gk_count_low");
            if (Injured(k))
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "injured");
            a.Detailed.kickers.Remove(k);
            a.Offers.Remove(k.id);
            foreach (List<int> ids in new[] { a.Club.roles.free_kick_kicker_ids, a.Club.roles.corner_kicker_ids, a.Club.roles.penalty_kicker_ids })
                ids.RemoveAll(x => x == k.id);
            a.Club.money += k.price;
            return new selrizo.SellKickerResponse { kicker_id = k.id, money = new selrizo.Int64ValueAndDelta { value = a.Club.money, delta = k.price } };
        }

        /// <summary>
        /// heal_kicker_injury: a doctor (a surgeon for a heavy injury) heals for money while he has
        /// healings left today, priced by the time left, the player's level and his discount; without
        /// one it costs the boosters of the time left. A playable injury is healed for money at no
        /// discount whether healings are left or not, as the client prices it.
        /// </summary>
        private object HealInjury(Account a, selrizo.HealInjuryRequest request)
        {
            selrizo.Kicker k = Kicker(a, request.kicker_id);
            if (k == null)
                return new Refusal(selrizo.TrainingError.UNKNOWN_KICKER);
            if (!Injured(k))
                return new Refusal((int)selrizo.RejectedReason.BAD_REQUEST, "not injured");
            bool heavy = k.injury == selrizo.InjuryType.HEAVY;
            string specialist = heavy ? "SURGEON" : "DOCTOR";
            double seconds = (k.injury_update_time - Now) / 1000.0;
            int used = heavy ? a.Club.injury.heavy_injury_count : a.Club.injury.light_injury_count;
            bool playable = k.injury == selrizo.InjuryType.PLAYABLE, healings = used < SpecialistValue(a, specialist, "InjuriesPerDay");
            if (healings || playable)
            {
                double discount = playable ? 1 : Discount(a, specialist);
                long price = RoundDown3(BoostCost(seconds) * k.level * GameData.Number(Data.Section("Injuries", "Injury"), "PriceMultiplier") * discount);
                if (a.Club.money < price)
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_MONEY);
                a.Club.money -= price;
                if (heavy)
                    a.Club.injury.heavy_injury_count++;
                else if (healings)
                    a.Club.injury.light_injury_count++;
            }
            else
            {
                long price = BoostCost(seconds);
                if (a.Club.boosters < price)
                    return new Refusal(selrizo.CommonError.NOT_ENOUGH_BOOSTERS);
                ChargeBoosters(a, price);
            }
            k.injury = selrizo.InjuryType.NONE;
            k.injury_update_time = 0;
            k.stamina = MaxStamina;
            return new selrizo.HealInjuryResponse { light_injury_count = a.Club.injury.light_injury_count, heavy_injury_count = a.Club.injury.heavy_injury_count };
        }

        /// <summary>
        /// update_kickers: after each simulated half the players' stamina, cards and injuries. A new
        /// injury gets its time (and stamina) drawn by weight from Injuries.yaml; the answer holds
        /// every injured player's injury, its end and his stamina.
        /// </summary>
        private object UpdateSquad(Account a, selrizo.UpdateKickers request)
        {
            Dictionary<object, object> injuries = Data.Section("Injuries", "Injury");
            Random random = new Random(unchecked((int)Now));
            selrizo.InjuryKickersResponse response = new selrizo.InjuryKickersResponse();
            foreach (selrizo.UpdateKickers.UpdatedKicker u in request.kickers)
            {
                selrizo.Kicker k = Kicker(a, u.kicker_id);
                if (k == null)
                    continue;
                k.stamina = Math.Max(0, Math.Min(MaxStamina, u.stamina));
                k.reds = u.reds;
                k.disqual = u.disqual;
                k.current_position = u.current_position;
                bool injured = u.injury != selrizo.InjuryType.NONE && u.injury != 0;
                if (injured && !Injured(k))
                {
                    List<Dictionary<object, object>> kinds = GameData.Maps(injuries[u.injury == selrizo.InjuryType.HEAVY ? "HeavyInjury" : "LightInjury"]);
                    double roll = random.NextDouble() * kinds.ConvertAll(x => GameData.Number(x, "Weight")).Sum();
                    Dictionary<object, object> kind = kinds.Find(x => (roll -= GameData.Number(x, "Weight")) < 0) ?? kinds[kinds.Count - 1];
                    k.injury_update_time = Now + Duration(a, GameData.Int(kind, "InjuryTime"));
                    k.stamina = kind.ContainsKey("SetStamina") ? GameData.Int(kind, "SetStamina") : Math.Max(0, k.stamina - GameData.Int(kind, "StaminaLoss"));
                }
                if (injured)
                {
                    k.injury = u.injury;
                    response.kickers.Add(new selrizo.InjuryKickersResponse.InjuryKicker { kicker_id = k.id, injury = k.injury, injury_update_time = k.injury_update_time, stamina = k.stamina });
                }
            }
            return response;
        }

        /// <summary>Brings the squad up to now: trainings and injuries over, stamina back, the day's counters reset.</summary>
        private void SettleSquad(Account a)
        {
            long now = Now;
            if (now >= a.DailyResetAt)
            {
                a.DailyResetAt = new DateTimeOffset(DateTimeOffset.FromUnixTimeMilliseconds(now).UtcDateTime.Date.AddDays(1)).ToUnixTimeMilliseconds();
                a.Club.injury.light_injury_count = a.Club.injury.heavy_injury_count = 0;
                a.Club.stamina_refresh_count = 0;
                a.Detailed.transfer.transfer_meta.quantity = 0;
                a.Detailed.transfer.transfer_meta.daily_time = a.DailyResetAt;
                NewDailyQuests(a);
            }
            a.Club.injury.injury_daily_time = (a.DailyResetAt - now) / 1000;
            double seconds = GameData.Number(Progress, "SecondsForOneStaminaRecovery");
            long points = a.StaminaAt == 0 ? 0 : (long)((now - a.StaminaAt) / 1000 / seconds);
            if (a.StaminaAt == 0 || points > 0)
                a.StaminaAt = a.StaminaAt == 0 ? now : a.StaminaAt + (long)(points * seconds * 1000);
            foreach (selrizo.Kicker k in a.Detailed.kickers)
            {
                if (k.training_end_date != 0 && k.training_end_date <= now)
                    EndTraining(a, k);
                if (Injured(k) && k.injury_update_time <= now)
                {
                    k.injury = selrizo.InjuryType.NONE;
                    k.injury_update_time = 0;
                }
                if (!Injured(k))
                    k.stamina = Math.Min(MaxStamina, k.stamina + points);
            }
        }

        private static bool Injured(selrizo.Kicker k)
        {
            return k.injury != selrizo.InjuryType.NONE && k.injury != 0;
        }

        private static selrizo.Kicker Kicker(Account a, int id)
        {
            return a.Detailed.kickers.Find(k => k.id == id);
        }

        private Dictionary<object, object> Threshold(int level)
        {
            return GameData.Maps(Progress["Thresholds"]).Find(t => GameData.Int(t, "Level") == level);
        }

        /// <summary>XP of a training: the threshold's Experience × TrainDiscountForTalent^(talent-1) × the coach's discount, to three digits.</summary>
        private long TrainCost(Account a, int level, int talent)
        {
            Dictionary<object, object> threshold = Threshold(level);
            if (threshold == null)
                return 0;
            return RoundDown3(GameData.Int(threshold, "Experience") * Math.Pow(GameData.Number(Progress, "TrainDiscountForTalent"), talent - 1) * Discount(a, "COACH"));
        }

        /// <summary>A price rounded down to its first three digits, as the client rounds it.</summary>
        public static long RoundDown3(double x)
        {
            if (x < 1)
                return 0;
            double divider = Math.Pow(10, (int)Math.Log10(x) - 2);
            return (long)(Math.Floor(x / divider) * divider);
        }

        /// <summary>A game duration in ms: seconds of the parameters, shortened by the profile's time speed (debug).</summary>
        private static long Duration(Account a, double seconds)
        {
            return (long)(seconds * 1000 / Math.Max(1, a.Detailed.activity_info.speed));
        }

        /// <summary>The parameters of a specialist (BUILDER, COACH, ...) in Specialists.yaml.</summary>
        private Dictionary<object, object> SpecialistParams(string name)
        {
            Dictionary<object, object> all = Data.Section("Specialists", "Specialists");
            string key = name.Substring(0, 1) + name.Substring(1).ToLowerInvariant();
            return all.TryGetValue(key, out object p) ? GameData.Map(p) : null;
        }

        /// <summary>A per-level list of a specialist at the club's level of him (TrainingsAtTheSameTime, InjuriesPerDay, ...).</summary>
        private int SpecialistValue(Account a, string name, string key)
        {
            // Level 0 (the scout not hired yet) serves nothing, as the client counts it.
            int level = SpecialistLevel(a, name);
            return level > 0 ? (int)GameData.At(GameData.Numbers(SpecialistParams(name)[key]), level - 1) : 0;
        }

        /// <summary>The price multiplier of a specialist's discount at the club's level of him (20 percent: 0.8).</summary>
        private double Discount(Account a, string name)
        {
            return 1 - GameData.At(GameData.Numbers(SpecialistParams(name)["Discounts"]), SpecialistLevel(a, name) - 1) / 100;
        }

        /// <summary>Squad places: the club base's PlayerCount and the VIP rank's BonusSlots.</summary>
        private int MaxSquad(Account a)
        {
            int places = 0;
            foreach (selrizo.Building b in a.Detailed.buildings)
            {
                Dictionary<object, object> parm = Data.Building(b.id);
                if (parm != null && GameData.Text(parm, "Type") == "BASE" && b.level > 0)
                    places = Math.Max(places, GameData.Int(GameData.Level(parm, b.level), "PlayerCount"));
            }
            Dictionary<object, object> rank = VipRank(a.Club.vip_level);
            return places + (rank == null ? 0 : GameData.Int(rank, "BonusSlots"));
        }
    }
}
