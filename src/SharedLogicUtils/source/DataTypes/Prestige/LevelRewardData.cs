/*
 * Describes one reward rule in a prestige level's RewardCadence list: an item set given by index
 * and id, start, end and cadence levels, and four fields marked Obsolete.
 */
using System;
using MatchLogic;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    [Serializable]
    public class LevelRewardData
    {
        [Obsolete]
        public MatchEventType RewardEventType;

        [Obsolete]
        public LevelRewardType RewardType;

        [Obsolete]
        public int RewardAmount;

        [Obsolete]
        public string RewardName;
        
        public int ItemSetIndex;
        public string ItemSetId;
        
        public int RewardLevelStart;
        public int RewardLevelEnd;
        public int RewardLevelCadence;
    }
}
