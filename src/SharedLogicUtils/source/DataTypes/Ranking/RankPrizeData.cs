/*
 * Serializable holder mapping unsigned integer keys to arrays of prize strings.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.Ranking
{
    [Serializable]
    public struct RankPrizeData
    {
        public Dictionary<uint, string[]> prizes;
    }
}
