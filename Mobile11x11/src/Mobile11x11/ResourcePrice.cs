/*
 * Turns three YAML sequences of numbers into ratio tables for money, experience and union points,
 * each keyed by manager level starting at 1. GetCurrentRatio reads the level from the global state
 * and passes it to GetRatio, which looks it up in the table for the given currency.
 */
using System.Collections.Generic;
using Selravex.Yaml;
using UnityEngine;

namespace Mobile11x11
{
    public class ResourcePrice
    {
        public Dictionary<int, float> moneyPrice;
        public Dictionary<int, float> expPrice;
        public Dictionary<int, float> upPrice;

        public ResourcePrice()
        {
            moneyPrice = new Dictionary<int, float>();
            expPrice = new Dictionary<int, float>();
        }

        public ResourcePrice(List<Node> moneyPrices, List<Node> expPrices, List<Node> upPrices)
        {
            moneyPrice = new Dictionary<int, float>();
            expPrice = new Dictionary<int, float>();
            upPrice = new Dictionary<int, float>();
            // Keys run from 1 to Count in sequence order, so the first scalar is the level-1
            // ratio; each table restarts at 1.
            int index = 1;

            // Each item is cast to Scalar and its text parsed as a float; duplicate keys cannot
            // arise because the index only increases.
            foreach (Scalar node in moneyPrices)
            {
                float value = float.Parse(node.text);
                this.moneyPrice.Add(index, value);
                ++index;
            }

            index = 1;
            foreach (Scalar node in expPrices)
            {
                float value = float.Parse(node.text);
                this.expPrice.Add(index, value);
                ++index;
            }

            index = 1;
            foreach (Scalar node in upPrices)
            {
                float value = float.Parse(node.text);
                this.upPrice.Add(index, value);
                ++index;
            }
        }

        //Функция получения текущего коэффициента
        public float GetCurrentRatio(eCurrency type)
        {
            return GetRatio(type, Globals.Instance.State.ManagerLevel);
        }

        public float GetRatio(eCurrency type, int managetLvl)
        {
            // Stays float.MinValue for any currency that reaches the default branch.
            float ratio = float.MinValue;

            switch (type)
            {
                case eCurrency.E_MONEY:
                    // The level is capped at Count, so with 5 entries level 7 reads
                    // key 5. Level 0 or below has no key and throws.
                    ratio = this.moneyPrice[Mathf.Min(managetLvl, this.moneyPrice.Count)];
                    break;

                case eCurrency.E_XP:
                    ratio = this.expPrice[Mathf.Min(managetLvl, this.expPrice.Count)];
                    break;

                case eCurrency.E_UNION_POINTS:
                    ratio = this.upPrice[Mathf.Min(managetLvl, this.upPrice.Count)];
                    break;
                default:
                    break;
            }
            return ratio;
        }
    }
}
