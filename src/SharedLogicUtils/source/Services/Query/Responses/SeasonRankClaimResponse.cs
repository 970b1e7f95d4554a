/*
 * Claim response for season rank prizes that extends ItemGrantResponse, holding both the older and
 * the _V_1_0 forms of claimed prizes and prize data.
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    public class SeasonRankClaimResponse : ItemGrantResponse
    {
        [Obsolete("only used in v0.0")]
        public List<uint> claimedPrizes;
        /// <summary>
        /// Has no initializer, so it is null unless set, unlike the two prize collections below.
        /// </summary>
        public List<string> claimedPrizes_V_1_0;
        public Dictionary<string, int> prizes = new Dictionary<string, int>();
        public List<ItemData> prizes_V_1_0 = new List<ItemData>();
    }
}
