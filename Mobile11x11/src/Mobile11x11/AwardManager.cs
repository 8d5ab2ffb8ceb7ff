/*
 * Computes post-match rewards from the global game state. CalcAwardXP turns the opponent's Top11
 * strength, the stadium and VIP experience factors and an optional multiplier into experience.
 * GetCurrentResourceAward hands off to the active world tour or championship division for their
 * prizes. AwardPlayerFriendlies derives league points, money and experience from the current match
 * score and, by default, credits them at once. All of them read Globals.Instance.State, so the
 * current match and its tournament or division must be set up first.
 */
using UnityEngine;

namespace Mobile11x11
{
    public class AwardManager : Singleton<AwardManager>
    {
        /// <summary>
        /// Показатель силы победы или ничьей
        /// </summary>
        private const float AWARD_C1 = 1.6f;

        /// <summary>
        /// Показатель скорости роста награды в зависимости от Top11 соперника 
        /// Чем он меньше - тем большее влияние соперник оказывает на Awardты
        /// </summary>
        private const float AWARD_C2 = 10;

        /// <summary>
        /// Experience of 1000 or more, where the floor of log10 is at least 3, goes through
        /// Utils.RoundUpToFirstDigits with this count.
        /// </summary>
        private const int AWARD_SIGNIFICANT_DIGITS = 3;

        /// <summary>
        /// XP = Ceiling(pow(TOP11, 1.6) * ExpBonusFactor(Stadium) * ExpBonusFactor(Vip) * AdditionalBonusFactor / 10)
        /// При победе значение x1, 
        /// при ничьей x 0,5,
        /// при поражении - 0
        /// </summary>
        public int CalcAwardXP(eMatchResultType matchResult, float additionalMultiplier = 1)
        {
            float top11 = Globals.Instance.State.CurrentMatch.OpponentTop11;

            float finalXP = 0.0f;

            // Example with Top11 100 and all factors 1: 100^1.6 is about 1584.9, and dividing by
            // 10 gives 158.5, so a victory yields 159. A draw halves the value before the ceiling,
            // 79.2, giving 80. Any result value not listed leaves finalXP at 0.
            switch (matchResult)
            {
                case eMatchResultType.E_VICTORY:
                    finalXP = Mathf.Ceil(Mathf.Pow(top11, AWARD_C1) * Globals.Instance.State.StadiumUpgrades.ExpBonusFactor * Globals.Instance.State.VipRank.ExpBonusFactor * additionalMultiplier / AWARD_C2);
                    break;
                case eMatchResultType.E_DRAW:
                    finalXP = Mathf.Ceil(Mathf.Pow(top11, AWARD_C1) * Globals.Instance.State.StadiumUpgrades.ExpBonusFactor * Globals.Instance.State.VipRank.ExpBonusFactor * additionalMultiplier / AWARD_C2*0.5f);
                    break;
                case eMatchResultType.E_LOSE:
                    return 0;
            }

            int result = (int) Mathf.Ceil(finalXP);
            // n is the digit count minus one: 159 gives 2 and 1584 gives 3. Only awards of four or
            // more digits are rounded.
            int n = (int)Mathf.Floor(Mathf.Log10(result));

            if (n >= AWARD_SIGNIFICANT_DIGITS)
            {
                result = Utils.RoundUpToFirstDigits(result, AWARD_SIGNIFICANT_DIGITS);
            }

            Debug.Log("<color = red> CalcAwardXP:" + result + " </color>");
            return result;
        }

        /// <summary>
        /// Возвращает награду за текущий матч в зависимости от типа матча и его результата.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="money"></param>
        /// <param name="xp"></param>
        public void GetCurrentResourceAward(eMatchType type, eMatchResultType matchResult, out int money, out int xp, out int mxp)
        {
            // Zeroing every output first means PVP and unlisted match types return nothing. The
            // world tour branch fills only money and xp, so mxp stays 0 there.
            money = 0;
            xp = 0;
            mxp = 0;
            switch (type)
            {
                case eMatchType.WORLD_TOUR:
                    Debug.Log("LT:"+ Globals.Instance.State.WorldTour.LastTournament);
                    Globals.Instance.State.WorldTour.LastTournament.GetCurrentMatchPrize(matchResult, out money, out xp);
                    break;
                case eMatchType.CHAMPIONSHIP:
                    Globals.Instance.State.Championship.CurrentDivision.GetCurrentMatchPrize(matchResult, out money, out xp, out mxp);
                    break;
                case eMatchType.PVP_LEAGUE:
                case eMatchType.FAKE_PVP_LEAGUE:
                    break;
            }
        }

        /// <summary>
        /// Этот метод также обновляет ресурсы и выдает значения.
        /// </summary>
        /// <param name="points"></param>
        /// <param name="money"></param>
        /// <param name="xp"></param>
        public void AwardPlayerFriendlies(out int points, out int money, out int xp, bool addResource = true)
        {
            int playerScore = Globals.Instance.State.CurrentMatch.ScorePlayer;
            int rivalScore = Globals.Instance.State.CurrentMatch.ScoreOpponent;
            int awardMatchPoint = playerScore - rivalScore;

            // A non-negative goal difference covers both a victory and a draw. A loss goes to the
            // zeroed outputs and credits nothing.
            if (awardMatchPoint >= 0)
            {
                int top11 = Globals.Instance.State.CurrentMatch.OpponentTop11;
                float drawCoef = awardMatchPoint > 0 ? 1.0f : 0.5f;
                // Example with Top11 100 and bonus factors of 1: 100^1.5 is 1000, and dividing by
                // 20 gives 50 points for a win and 25 for a draw.
                points = Mathf.CeilToInt(Mathf.Pow(top11, 1.5f) * Globals.Instance.State.StadiumUpgrades.PvPBonusFactor * Globals.Instance.State.VipRank.PVPBonusFactor * drawCoef / 20);
                money = awardMatchPoint > 0 ? Globals.Instance.State.StadiumUpgrades.MoneyBonus + Globals.Instance.State.VipRank.MoneyBonus : 0;
                xp = CalcAwardXP(awardMatchPoint > 0 ? eMatchResultType.E_VICTORY : eMatchResultType.E_DRAW);
                // With addResource false the values are still computed and returned, but league
                // points, experience and money are left unchanged.
                if (addResource)
                {
                    Globals.Instance.State.LeagueManager.AddPoints(points);
                    Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_XP, xp);
                    if (money > 0) Globals.Instance.State.Resources.AddResourceCount(eCurrency.E_MONEY, money);
                }
            }
            else
            {
                points = 0;
                money = 0;
                xp = 0;
            }
        }
    }
}
