/*
 * Base for one specialist kind: it stores the type and current Level and answers price, VIP rank,
 * discount and capacity questions from the parameter tables that Globals holds for that type.
 * Subclasses supply the capacity table by overriding GetActionValueByLevel, whose base version
 * returns 0.
 */
using selrizo;
using System.Xml;


namespace Mobile11x11
{
    public class StaffRecord
    {
        protected SpecialistType _type;
        public StaffRecord(SpecialistType type)
        {
            _type = type;
        }

        public StaffRecord(XmlNode info, SpecialistType type)
        {
            _type = type;
        }

        public int Level { get; set; }

        /// <summary>
        /// Recomputed on every read from the current Level, so raising Level changes it at once.
        /// </summary>
        public int ActionValue
        {
            get
            {
                return GetActionValueByLevel(Level);
            }
        }

        /// <summary>
        /// The price of the next level is the booster entry for Level + 1; e.g. Level 2 with prices
        /// [0, 100, 250] gives 250, and Level 3, the max, gives 0.
        /// </summary>
        public int GetNextLevelUpgradePrice()
        {
            BaseSpecialistParams buildersParams = Singleton<Globals>.Instance.Parms.SpecialistParameters.GetParams(_type);
            if (buildersParams.GetMaxLevel() > Level)
            {
                return buildersParams.GetBoostersByLevel(Level + 1);
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Like the price, this returns 0 once Level reaches the max level.
        /// </summary>
        public int GetNextLevelUpgradeVipRank()
        {
            SpecialistsParms specialistsParams = Singleton<Globals>.Instance.Parms.SpecialistParameters;
            BaseSpecialistParams specialistParams = specialistsParams.GetParams(_type);
            if (specialistParams.GetMaxLevel() > Level)
            {
                return specialistParams.GetVipRankByLevel(Level + 1);
            }
            return 0;
        }

        public int GetCurrentDiscount()
        {

            BaseSpecialistParams buildersParams = Singleton<Globals>.Instance.Parms.SpecialistParameters.GetParams(_type);
            return buildersParams.GetDiscountByLevel(Level);
        }

        /// <summary>
        /// Unlike the price and rank lookups, this has no max-level check.
        /// </summary>
        public int GetNextLevelDiscount()
        {
            BaseSpecialistParams buildersParams = Singleton<Globals>.Instance.Parms.SpecialistParameters.GetParams(_type);
            return buildersParams.GetDiscountByLevel(Level + 1);
        }

        public float GetCurrentDiscountMultiplier()
        {
            BaseSpecialistParams buildersParams = Singleton<Globals>.Instance.Parms.SpecialistParameters.GetParams(_type);
            return buildersParams.GetDiscountMultiplierByLevel(Level);
        }

        public virtual int GetActionValueByLevel(int level)
        {
            return 0;
        }

        /// <summary>
        /// Past the end of the table the builder, coach, scout and veteran lookups repeat their
        /// last entry.
        /// </summary>
        public virtual int GetNextLevelActionValue()
        {
            return GetActionValueByLevel(Level + 1);
        }
    }
}
