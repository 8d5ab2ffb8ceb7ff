/*
 * Picks a stamina-restore price from three tiers split by two borders, and charges nothing once
 * stamina reaches 100.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
    public class FootbollerStaminaRegeneration
    {
        public FootbollerStaminaRegeneration()
        {
            Prices = new List<int>();
            Borders = new List<int>();
        }

        public List<int> Prices { get; set; }

        public List<int> Borders { get; set; }

        /// <summary>
        /// With Borders [30, 60], stamina 20 gives Prices[0], 45 gives Prices[1], 80 gives
        /// Prices[2], and 100 or more gives 0; with too few entries it logs an error and returns
        /// int.MinValue.
        /// </summary>
        public int GetPrice(int curStamina)
        {
            if (Borders.Count < 2 || Prices.Count < 3)
            {
                UnityEngine.Debug.LogError("FootbollerStaminaRegeneration Borders.Count < 2 || Prices.Count < 3 ");
                return int.MinValue;
            }

            if (curStamina < Borders[0])
            {
                return Prices[0];
            }

            if (curStamina < Borders[1])
            {
                return Prices[1];
            }

            if (curStamina < 100)
            {
                return Prices[2];
            }

            return 0;
        }
    }
}
