using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    /// <summary>
    /// What an item set costs, as an amount of each currency.
    /// </summary>
    [Serializable]
    public struct ItemCost
    {
        public Dictionary<CurrencyType, long> currencies;

        /// <summary>
        /// The currency amounts are copied, so the copy does not share them with the source.
        /// </summary>
        public ItemCost(ItemCost copy)
        {
            currencies = copy.currencies == null ? null : new Dictionary<CurrencyType, long>(copy.currencies);
        }
    }
}
