/*
 * Returns the claimed gift items and the claimed gift ids; only the item list starts non-null.
 */
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class GiftClaimResponse : RainierResponse
    {
        public List<ItemData> gifts_V_1_0 = new List<ItemData>();
        public List<string> claimedGifts_V_1_0;
    }
}
