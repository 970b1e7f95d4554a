/*
 * Holds a finished season's id, descriptive text, banner asset name, end date, and its reward and
 * prize lists keyed by string.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.Season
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
