/*
 * Serializable map from an unsigned integer key to arrays of prize strings.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.RankProgression.DataObjects
{
    [Serializable]
    public struct PrizeData
    {
		public Dictionary<uint, string[]> prizes;
    }
}
