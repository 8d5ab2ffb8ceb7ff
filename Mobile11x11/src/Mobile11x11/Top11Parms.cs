/*
 * Parses master class training settings from YAML mappings and answers availability, duration and
 * price questions for a player. MasterClassParms.Parse reads base talent prices by level, one
 * MasterClassTrainingParm each for position, perk and talent training, and a shared dependency
 * list. Each training parm holds its price and skip multipliers, a duration table and its own
 * dependencies. Lookups use the player's summed perk level or talent value as the key into the
 * duration table. The price combines the base talent price, the per-level and per-training
 * coefficients and the veterans staff discount.
 */
using System.Collections.Generic;
using UnityEngine;
using Selravex.Yaml;
using selrizo;

namespace Mobile11x11
{
    /// <summary>
    /// One entry of the duration table: a time, plus a multiplier on the base talent price that
    /// defaults to 1.
    /// </summary>
    public class MCTimeStruct
    {
        public int Time;//время
        public float PriceCoeff;//коэффициент от базовой цены таланта
        public MCTimeStruct(int time, float priceCoeff = 1)
        {
            Time = time;
            PriceCoeff = priceCoeff;
        }
    }
    public class MasterClassTrainingParm
    {
        private float _priceCoeff;
        /// <summary>
        /// PriceCoeff and SkipMultiplier are parsed with no null check, so both keys must be
        /// present. timeKey names the field in each Time entry that gives its table key, and it is
        /// used only when Time is a sequence.
        /// </summary>
        public MasterClassTrainingParm(Mapping parm, string timeKey = "")
        {
            _priceCoeff = float.Parse(parm.GetText("PriceCoeff").text);
            SkipMultipler = float.Parse(parm.GetText("SkipMultiplier").text);
            TrainTime = new Dictionary<int, MCTimeStruct>();

            // A single scalar Time becomes one entry under key 0 with coefficient 1, which the
            // position training lookups read.
            Scalar sc = parm.GetText("Time");
            if (sc != null)
            {
                var tmpTime = int.Parse(sc.text);
                MCTimeStruct mcts = new MCTimeStruct(tmpTime);
                TrainTime[0] = mcts;
            }
            else
            {
                Sequence seq = parm.GetSequence("Time");
                foreach (Mapping node in seq)
                {
                    var tmpTime = int.Parse(node.GetText("Time").text);
                    // Entries whose Time is -1 are left out of the table, so they also do not
                    // count toward TrainTime.Count in the availability checks.
                    if (tmpTime != -1)
                    {
                        var lvl = int.Parse(node.GetText(timeKey).text);
                        float pCoeff = 1;
                        if (node.GetText("PriceCoeff") != null)
                        {
                            pCoeff = float.Parse(node.GetText("PriceCoeff").text);
                        }
                        MCTimeStruct mcts = new MCTimeStruct(tmpTime, pCoeff);
                        // Add throws if two entries share the same timeKey value.
                        TrainTime.Add(lvl, mcts);
                    }
                }
            }
            //зависимости
            Sequence dpSeq = parm.GetSequence("Dependencies");
            Dependencies = new List<Dependency>();
            // Dependencies are optional here; without the key the list stays empty.
            if (dpSeq != null)
            {
                foreach (Mapping dpNode in dpSeq)
                {
                    Dependency d = new Dependency(dpNode);
                    Dependencies.Add(d);
                }
            }
        }

        public float SkipMultipler { get; set; }
        public Dictionary<int, MCTimeStruct> TrainTime { get; set; }
        public List<Dependency> Dependencies { get; set; }

        public float PriceCoeff
        {
            get { return _priceCoeff; }
        }
    }

    public class MasterClassParms
    {
        private Dictionary<MasterClassType, MasterClassTrainingParm> _trainingParms;
        private List<Dependency> _dependencies;

        public Dictionary<MasterClassType, MasterClassTrainingParm> TrainingParms
        {
            get { return _trainingParms; }
        }
        public List<Dependency> Dependencies
        {
            get { return _dependencies; }
        }

        private Dictionary<int, int> BaseTalentPrices{get; set;}

        public void Parse(Mapping parms)
        {
            BaseTalentPrices = new Dictionary<int, int>();
            Sequence btpSeq = parms.GetSequence("BaseTalentPrices");
            // Each BaseTalentPrices element is a two-item sequence, level then price; for example
            // [3, 500] maps talent level 3 to 500. A repeated level makes Add throw.
            foreach (Node node in btpSeq.nodesInside)
            {
                Scalar s = (Scalar)((Sequence)node).nodesInside[0];
                Scalar p = (Scalar)((Sequence)node).nodesInside[1];
                BaseTalentPrices.Add(int.Parse(s.text), int.Parse(p.text));
            }

            Mapping trainings = parms.GetMapping("Trainings");

            _trainingParms = new Dictionary<MasterClassType, MasterClassTrainingParm>();
            // Position training passes no timeKey, so its Time goes through the scalar path. Perk
            // and talent tables are keyed by each entry's Perks and Talent value.
            _trainingParms.Add(MasterClassType.POSITION_TRAINING, new MasterClassTrainingParm(trainings.GetMapping("PositionTraining")));
            _trainingParms.Add(MasterClassType.PERK_TRAINING, new MasterClassTrainingParm(trainings.GetMapping("PerkTraining"), "Perks"));
            _trainingParms.Add(MasterClassType.TALENT_TRAINING, new MasterClassTrainingParm(trainings.GetMapping("TalentTraining"), "Talent"));

            Sequence dpSeq = parms.GetSequence("Dependencies");
            _dependencies = new List<Dependency>();
            // Unlike the per-training dependencies, this list has no null check, so the
            // Dependencies key is required at this level.
            foreach (Mapping node in dpSeq)
            {
                Dependency d = new Dependency(node);
                _dependencies.Add(d);
            }
        }

        /// <summary>
        /// A missing level gives false and a price of -1.
        /// </summary>
        public bool TryGetPriceByLvl(int lvl, out int price)
        {
            price = -1;
            if (BaseTalentPrices.ContainsKey(lvl))
            {
                price = BaseTalentPrices[lvl];
                return true;
            }
            return false;
        }

        public bool IsTrainAvailable(MasterClassType trainType, Player player)
        {
            // A player already in an active master class training cannot start any other.
            if (!player.MasterClassTrainActive)
            {
                switch (trainType)
                {
                    case MasterClassType.POSITION_TRAINING:
                        return Globals.Instance.Parms.PositionCombination.CanReceiveCombination(player);
                    case MasterClassType.PERK_TRAINING:
                        // Perk training is open while the summed perk level is below the table
                        // size. With three entries, levels 0, 1 and 2 qualify.
                        return player.SummaryPerksLevel < _trainingParms[trainType].TrainTime.Count;
                    case MasterClassType.TALENT_TRAINING:
                        // Talent uses <=, so with three entries talent values up to 3 pass. The
                        // later lookups also need that exact value as a table key.
                        return (int)player.Talent <= _trainingParms[trainType].TrainTime.Count;
                }
            }
            return false;
        }

        public int GetTrainTime(MasterClassType trainType, Player player)
        {
            // Returns 0 when training is unavailable. Otherwise the key for the player's perk
            // level or talent must exist in the table.
            if (IsTrainAvailable(trainType, player))
            {
                switch (trainType)
                {
                    case MasterClassType.POSITION_TRAINING:
                        return _trainingParms[trainType].TrainTime[0].Time;
                    case MasterClassType.PERK_TRAINING:
                        return _trainingParms[trainType].TrainTime[player.SummaryPerksLevel].Time;
                    case MasterClassType.TALENT_TRAINING:
                        return _trainingParms[trainType].TrainTime[(int)player.Talent].Time;
                }
            }
            return 0;
        }
        /// <summary>
        /// для отображения обучения с коэффициентом
        /// </summary>
        /// <param name="trainType"></param>
        /// <param name="player"></param>
        /// <returns></returns>
        public MCTimeStruct GetTrainTimeStruct(MasterClassType trainType, Player player)
        {
            // Same lookup as GetTrainTime, but it returns the whole entry, price coefficient
            // included, or null when training is unavailable.
            if (IsTrainAvailable(trainType, player))
            {
                switch (trainType)
                {
                    case MasterClassType.POSITION_TRAINING:
                        return _trainingParms[trainType].TrainTime[0];
                    case MasterClassType.PERK_TRAINING:
                        return _trainingParms[trainType].TrainTime[player.SummaryPerksLevel];
                    case MasterClassType.TALENT_TRAINING:
                        return _trainingParms[trainType].TrainTime[(int)player.Talent];
                }
            }
            return null;
        }
        /// <summary>
        /// Возвращает стоимость рассчитаную следующим образом:
        /// Цена таланта с нужным нам значением * Аддитивный бонус(за таланты хранителей) * Множитель курса тренировки
        /// (aka Цена талаанта * Aдд бонус * Множитель тренировки)
        /// </summary>
        /// <param name="trainType"></param>
        /// <param name="player"></param>
        /// <returns></returns>
        public int GetTrainPrice(MasterClassType trainType, Player player)
        {
            // Base prices are read through the global parms rather than this instance, and the
            // player's talent must have a price entry. Availability is not checked here.
            var talentBasePrice = Globals.Instance.Parms.MasterClassParms.BaseTalentPrices[(int)player.Talent];
            var multiplierCoeff = _trainingParms[trainType].PriceCoeff;
            var price = 0f;
            switch (trainType)
            {
                case MasterClassType.POSITION_TRAINING:
                        price = talentBasePrice * multiplierCoeff;
                    break;
                case MasterClassType.PERK_TRAINING:
                        price = talentBasePrice * _trainingParms[trainType].TrainTime[player.SummaryPerksLevel].PriceCoeff * multiplierCoeff;
                    break;
                case MasterClassType.TALENT_TRAINING:
                        price = talentBasePrice * _trainingParms[trainType].TrainTime[(int)player.Talent].PriceCoeff * multiplierCoeff;
                    break;
            }
            // Example: base 1000, level coefficient 1.5 and training coefficient 2 give 3000. A
            // 0.9 discount gives 2700, which is floored and passed to the rounding helper with 3
            // digits.
            price *= Globals.Instance.State.Staff.Veterans.GetCurrentDiscountMultiplier();
            return Utils.RoundDownToFirstDigits(Mathf.Floor(price), 3);
        }
    }
}
