/*
 * Reads an ordered list of integer prices from a YAML sequence and returns the price for a given
 * step.
 */
using System.Collections.Generic;
using Selravex.Yaml;

namespace Mobile11x11
{
    public class UpdatePrice
    {
        private List<int> prices;

        public UpdatePrice(Sequence sequence)
        {
            this.prices = new List<int>();
            foreach (Scalar node in sequence)
            {
                this.prices.Add(int.Parse(node.text));
            }
        }

        /// <summary>
        /// Past the end the last price repeats: with 3 prices, i = 5 returns prices[2].
        /// </summary>
        public int GetNextPrice(int i)
        {
            if (prices.Count <= i)
            {
                return this.prices[this.prices.Count - 1];
            }

            return prices[i];
        }
    }
}
