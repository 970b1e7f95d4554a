/*
 * Serializable definition of an expansion challenge: its dates, display and asset ids, the items
 * that unlock tiers or passes, XP amounts, tier rewards and a starter gift. The field initializers
 * stay in place when the JSON omits a field.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.source.DataTypes.Gifts;


namespace SharedLogicUtils.source.DataTypes.ExpansionChallenge
{
    [Serializable]
    public class ExpansionChallengeData
    {
        /// <summary>
        /// Dates are kept as strings and are not parsed here.
        /// </summary>
        [JsonProperty]
        public string startDate;

        [JsonProperty]
        public string endDate;

        [JsonProperty]
        public string friendlyName = "";

        [JsonProperty]
        public string serverId = "";

        [JsonProperty]
        public string titleLocId = "";

        [JsonProperty]
        public string expansionId = "";

        [JsonProperty]
        public string bannerAssetName = "";

        // Available only to free users
        [JsonProperty]
        public string tierUnlockItemId = "expansion-pass-tier";

        // Ending up unused but keeping the info just in case.
        [JsonProperty]
        public string expansionPassItemId = "expansion-pass";

        // Available only to paid users.
        [JsonProperty]
        public string expansionPassPlusItemId = "expansion-pass-plus";

        /// <summary>
        /// Integer defaults that apply when the data leaves these fields out.
        /// </summary>
        [JsonProperty]
        public int boostTierAmount = 15;


        [JsonProperty]
        public int xpPerTier = 1000;

        [JsonProperty]
        public int maxFreeTierLevel = 100;

        [JsonProperty]
        public List<ExpansionTier> expansionTiers = new List<ExpansionTier>();

        [JsonProperty]
        public GiftSetData seasonalStarterGift;

        /// <summary>
        /// This field is protected but marked JsonProperty, so the serializer still reads and
        /// writes it. It defaults to white.
        /// </summary>
        [JsonProperty]
        protected ARGBColor _primaryColor = ARGBColor.white;
    }
}
