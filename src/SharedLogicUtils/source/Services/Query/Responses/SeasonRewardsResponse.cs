using System;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes;
using SharedLogicUtils.source.DataTypes.Prestige;
using SharedLogicUtils.source.DataTypes.RankProgression.ConfigContent;
using SharedLogicUtils.source.DataTypes.RankProgression.DataObjects;
using MatchLogic;


namespace SharedLogicUtils.source.Services.Query.Responses
{
    /// <summary>
    /// seasonRewards is kept only for v0.0 clients; the _V_1_0 type carries rewards as PrizeInfo
    /// instead.
    /// </summary>
    public class SeasonRewardsResponse : RainierResponse
    {
        [Obsolete("only used in v0.0")]
        public RewardData[] seasonRewards;

        public List<ItemData> grantedItems;
        public uint newSeasonExp;
        public uint currentSeason;
        public uint seasonMatches;
    }

    /**
         * Response to qyery for seasonRewards.  The index is the seasonRank, the value at the index
         * refers to the number of prize units from the prize table associated with that rank (cumulative).
         */
    public class SeasonRewardsResponse_V_1_0 : RainierResponse
    {
        public PrizeInfo[]    seasonRewards;
        public List<ItemData> grantedItems;
        public uint           newSeasonExp;
        public uint           currentSeason;
        public uint           seasonMatches;
        /// <summary>
        /// Has no initializer, so it is null when the server sends no Elo values.
        /// </summary>
        public Dictionary<GameMode, uint> competitiveElo;
    }
}
