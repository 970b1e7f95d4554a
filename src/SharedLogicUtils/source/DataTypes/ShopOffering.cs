/*
 * Serializable shop offering entry with asset maps, item counts, nested key maps and currency
 * amounts keyed by CurrencyType. A separate struct holds price data for each currency.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public struct ShopOfferingEntry
    {
        public string setAsset;
        public Dictionary<string, string> assets;
        public Dictionary<string, int> items;
        public Dictionary<string, Dictionary<string, string>> keys;
        public Dictionary<CurrencyType, long> currencies;
    }
    
    [Serializable]
    public struct ShopOfferingPriceData
    {
        public Dictionary<CurrencyType, string> priceData;
    }
}
