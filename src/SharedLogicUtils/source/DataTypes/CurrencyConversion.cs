using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    public static class CurrencyConversion
    {
        /// <summary>
        /// The item type that an amount of each currency is granted as.
        /// </summary>
        public static readonly Dictionary<CurrencyType, ItemData.ItemType> ItemTypeForCurrency = new Dictionary<CurrencyType, ItemData.ItemType>
        {
            { CurrencyType.SpiritSoft, ItemData.ItemType.Currency },
        };
    }
}
