/*
 * Lists claimed gift values with value-based equality. ToString treats a null list as empty, but
 * Equals does not: null equals only null. Two non-null lists must match element by element in
 * order, so ["a","b"] and ["b","a"] differ.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class GiftQueryResponse : RainierResponse
    {
        public List<string> claimedGiftValues_V_1_0;

        public override string ToString()
        {
            return $"claimedGiftValues_V_1_0:{string.Join(",", claimedGiftValues_V_1_0 ?? new List<string>())}";
        }

        /// <summary>
        /// Only claimedGiftValues_V_1_0 is compared; inherited fields are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            GiftQueryResponse gqr = obj as GiftQueryResponse;
            if (gqr == null)
            {
                return false;
            }
            if ((claimedGiftValues_V_1_0 == null) != (gqr.claimedGiftValues_V_1_0 == null))
            {
                return false;
            }
            if (claimedGiftValues_V_1_0 != null && gqr.claimedGiftValues_V_1_0 != null)
            {
                if (claimedGiftValues_V_1_0.Count != gqr.claimedGiftValues_V_1_0.Count)
                {
                    return false;
                }
                for (int i = 0; i < claimedGiftValues_V_1_0.Count; i++)
                {
                    if (claimedGiftValues_V_1_0[i] != gqr.claimedGiftValues_V_1_0[i])
                    {
                        return false;
                    }
                }
            }
            return true;
        }
    }
}
