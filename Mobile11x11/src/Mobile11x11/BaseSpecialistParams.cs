/*
 * Turns one specialist's YAML mapping into per-level integer tables and answers level-based
 * lookups on them. BaseSpecialistParams reads the shared VIP-rank, booster-price and discount
 * tables, and each subclass parses one more capacity table with a lookup that clamps levels past
 * the end to the last entry. Every table is 1-based by level, so level n reads index n-1, and
 * level 0 or below yields 0. The number of levels is set by the booster price table alone.
 */
using System.Collections.Generic;
using Selravex.Yaml;

namespace Mobile11x11
{
    public class BaseSpecialistParams
    {
        /// <summary>
        /// VIP rank needed per level, filled from Thresholds.VipRanks; stays empty when the
        /// Thresholds mapping is absent.
        /// </summary>
        protected List<int> _vipRanksList;
        /// <summary>
        /// Booster price per level from Prices.Boosters; its length is the max level that
        /// GetMaxLevel reports.
        /// </summary>
        protected List<int> _boosters;
        protected List<int> _discounts;
        /// <summary>
        /// Each scalar goes through int.Parse, so a non-integer entry throws FormatException and
        /// stops construction. Thresholds and Prices are each skipped when absent, leaving their
        /// lists empty, while Discounts is read straight from the root mapping.
        /// </summary>
        public BaseSpecialistParams(Mapping m)
        {
            _vipRanksList = new List<int>();
            _boosters = new List<int>();
            _discounts = new List<int>();
            var thresholds = m.GetMapping("Thresholds");
            if (thresholds != null)
            {
                Sequence vipRanks = thresholds.GetSequence("VipRanks");
                foreach (Scalar scalar in (Node)vipRanks)
                {
                    int vipRank = int.Parse(scalar.text);
                    _vipRanksList.Add(vipRank);
                }
            }

            var prices = m.GetMapping("Prices");
            if (prices != null)
            {
                Sequence boosters = prices.GetSequence("Boosters");
                foreach (Scalar scalar in (Node)boosters)
                {
                    int booster = int.Parse(scalar.text);
                    _boosters.Add(booster);
                }
            }
            Sequence discounts = m.GetSequence("Discounts");
            foreach (Scalar scalar in (Node)discounts)
            {
                int discount = int.Parse(scalar.text);
                _discounts.Add(discount);
            }
        }

        /// <summary>
        /// These hand out the stored List instances themselves, so a change made through them shows
        /// up in every later lookup.
        /// </summary>
        public List<int> VipRanksList { get { return _vipRanksList; } }
        public List<int> Boosters { get { return _boosters; } }
        public List<int> Discounts { get { return _discounts; } }

        /// <summary>
        /// Unlike the subclass lookups, a level past the end returns 0 rather than the last entry;
        /// e.g. with VipRanks [0, 3, 5], level 2 gives 3 and level 4 gives 0.
        /// </summary>
        public int GetVipRankByLevel(int level)
        {
            if (level > 0 && _vipRanksList.Count >= level)
            {
                return _vipRanksList[level - 1];
            }
            return 0;
        }

        public int GetBoostersByLevel(int level)
        {
            if (level > 0 && _boosters.Count >= level)
            {
                return _boosters[level - 1];
            }
            return 0;
        }

        public int GetDiscountByLevel(int level)
        {
            // Levels of 0 or below return 0 without reading either list.
            if (level > 0)
            {
                return _boosters.Count >= level ? _discounts[level - 1] : _discounts[_discounts.Count - 1];
            }
            return 0;
        }

        /// <summary>
        /// Turns a percent discount into a price factor: a discount of 15 gives 1 - 15/100f = 0.85.
        /// The float divisor keeps integer division from turning every discount under 100 into 0.
        /// </summary>
        public float GetDiscountMultiplierByLevel(int level)
        {
            return 1 - (GetDiscountByLevel(level) / 100f);
        }

        /// <summary>
        /// StaffInfo's Upgrade methods stop raising a record's Level once it equals this count, and
        /// StaffRecord returns 0 for the next price and rank at that level.
        /// </summary>
        public int GetMaxLevel()
        {
            return _boosters.Count;
        }
    }
    /// <summary>
    /// Adds the concurrent-building table, read from BuildingsAtTheSameTime after the base tables
    /// are filled.
    /// </summary>
    public class BuilderParams : BaseSpecialistParams
    {
        protected List<int> _buildingsAtTheSameTime;
        public BuilderParams(Mapping m)
            :base(m)
        {
            _buildingsAtTheSameTime = new List<int>();
            Sequence buildings = m.GetSequence("BuildingsAtTheSameTime");
            foreach (Scalar scalar in (Node)buildings)
            {
                int building = int.Parse(scalar.text);
                _buildingsAtTheSameTime.Add(building);
            }
        }

        public List<int> BuildingsAtTheSameTime { get { return _buildingsAtTheSameTime; } }

        /// <summary>
        /// Past the end of the table this uses the last value. Level 0 or below returns 0.
        /// </summary>
        public int GetBuildingsByLevel(int level)
        {
            if (level <= 0)
            {
                return 0;
            }
            if (_buildingsAtTheSameTime.Count >= level)
            {
                return _buildingsAtTheSameTime[level - 1];
            }
            else
            {
                // Past the end the last entry repeats; e.g. with [1, 2, 3], level 5 gives 3. The
                // table needs at least one entry, since an empty one makes this index -1.
                return _buildingsAtTheSameTime[_buildingsAtTheSameTime.Count - 1];
            }
        }
    }

    /// <summary>
    /// Adds the concurrent-training table read from TrainingsAtTheSameTime.
    /// </summary>
    public class CoachParams : BaseSpecialistParams
    {
        protected List<int> _trainingsAtTheSameTime;
        public CoachParams(Mapping m)
            : base(m)
        {
            _trainingsAtTheSameTime = new List<int>();
            Sequence trainings = m.GetSequence("TrainingsAtTheSameTime");
            foreach (Scalar scalar in (Node)trainings)
            {
                int training = int.Parse(scalar.text);
                _trainingsAtTheSameTime.Add(training);
            }
        }

        public List<int> TrainingsAtTheSameTime { get { return _trainingsAtTheSameTime; } }

        /// <summary>
        /// Same clamp as the builder lookup: with [1, 2, 2], level 2 gives 2, level 7 gives the
        /// last entry 2 and level 0 gives 0.
        /// </summary>
        public int GetTrainingsByLevel(int level)
        {
            if (level > 0 && _trainingsAtTheSameTime.Count >= level)
            {
                return _trainingsAtTheSameTime[level - 1];
            }
            else if (level > 0)
            {
                return _trainingsAtTheSameTime[_trainingsAtTheSameTime.Count - 1];
            }
            return 0;
        }
    }
    /// <summary>
    /// Adds the transfer list length table, read from the key TransferListLength.
    /// </summary>
    public class ScoutParams : BaseSpecialistParams
    {
        protected List<int> _transferListLengths;
        public ScoutParams(Mapping m)
            : base(m)
        {
            _transferListLengths = new List<int>();
            Sequence transferListLengths = m.GetSequence("TransferListLength");
            foreach (Scalar scalar in (Node)transferListLengths)
            {
                int transferListLength = int.Parse(scalar.text);
                _transferListLengths.Add(transferListLength);
            }
        }

        public List<int> TransferListLengths { get { return _transferListLengths; } }

        /// <summary>
        /// A level past the end repeats the last length; e.g. with [10, 15, 20], level 4 gives 20.
        /// </summary>
        public int GetPlayersNumberByLevel(int level)
        {
            if (level > 0 && _transferListLengths.Count >= level)
            {
                return _transferListLengths[level - 1];
            }
            else if (level > 0)
            {
                return _transferListLengths[_transferListLengths.Count - 1];
            }
            return 0;
        }
    }
    /// <summary>
    /// Adds the concurrent master class table read from MasterClassesAtTheSameTime.
    /// </summary>
    public class VeteranParams : BaseSpecialistParams
    {
        protected List<int> _mcAtTheSameTime;
        public VeteranParams(Mapping m)
            : base(m)
        {
            _mcAtTheSameTime = new List<int>();
            Sequence mcAtTheSameTime = m.GetSequence("MasterClassesAtTheSameTime");
            foreach (Scalar scalar in (Node)mcAtTheSameTime)
            {
                int count = int.Parse(scalar.text);
                _mcAtTheSameTime.Add(count);
            }
        }

        public List<int> MCAtTheSameTime { get { return _mcAtTheSameTime; } }

        /// <summary>
        /// Clamps the same way: level 0 or below gives 0, and a level past the end gives the last
        /// entry.
        /// </summary>
        public int GetMasterClassesByLevel(int level)
        {
            if (level > 0 && _mcAtTheSameTime.Count >= level)
            {
                return _mcAtTheSameTime[level - 1];
            }
            else if (level > 0)
            {
                return _mcAtTheSameTime[_mcAtTheSameTime.Count - 1];
            }
            return 0;
        }
    }
}
