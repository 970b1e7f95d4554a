/*
 * Reports which seasonal starter gift was given and the items it granted; the item list starts
 * empty.
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [Serializable]
    public class ExpansionChallengeSeasonalStarterGiftResponse : RainierResponse
    {
        public string giftId;
        public List<ItemData> grantedItems = new List<ItemData>();
    }
}
