/*
 * Carries one ended season's id, info text, banner, end date, rewards by string key and prize id
 * arrays.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.RankProgression.DataObjects
{
    public class SeasonEndData
    {
        public uint seasonID;
        public string seasonInfo;
        public string bannerAssetName;
        public DateTime endDate;
        public Dictionary<string, RewardData[]> seasonRewards;
        public Dictionary<string, string[]> prizes;
    }
}
