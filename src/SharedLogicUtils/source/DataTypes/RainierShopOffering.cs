/*
 * Shop offering record whose price and offering details arrive as JSON strings. The two properties
 * parse these on first read and cache the result in JsonIgnore fields, so the cache is never
 * serialized.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace SharedLogicUtils.source.DataTypes
{
    [Serializable]
    public struct RainierShopOffering
    {
        public string shopOfferingId;
        public string creatorId;
        public string name;
        public string description;
        public long startTime;
        public long endTime;
        public bool limited;
        public long limitCount;
        public string offeringData;
        public string priceData;
        public int quantity;
        
        [JsonIgnore] 
        private Dictionary<CurrencyType, string> priceEntry;
        [JsonIgnore] 
        private ShopOfferingEntry entry;

        [JsonIgnore]
        public Dictionary<CurrencyType, string> PriceEntry
        {
            get
            {
                return priceEntry ?? (priceEntry = JsonConvert.DeserializeObject<Dictionary<CurrencyType, string>>(priceData));
            }
        }
        
        [JsonIgnore]
        public ShopOfferingEntry Entry
        {
            get
            {
                // A null keys member marks the entry as not yet parsed. If a parsed entry itself
                // has null keys, it is parsed again on every read.
                if (entry.keys == null)
                    entry = JsonConvert.DeserializeObject<ShopOfferingEntry>(offeringData);
                return entry;
            }
        }
    }
}
