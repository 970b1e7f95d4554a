/*
 * Holds one granted level reward, identified by its item set id; the other four fields are marked
 * Obsolete.
 */
using System;

namespace SharedLogicUtils.source.DataTypes.Prestige
{
    [Serializable]
    public class LevelRewards
    {
        [Obsolete]
        public MatchLogic.MatchEventType RewardEventType;
        
        [Obsolete]
        public LevelRewardType RewardType;

        [Obsolete]
        public int RewardAmount;

        [Obsolete]
        public string RewardName;

        public string ItemSetId;

        /// <summary>
        /// Prints the obsolete fields too, each on its own line, with the item set id last.
        /// </summary>
        public override string ToString()
        {
            return $"LevelReward:\n" +
                   $"RewardName: {RewardName}\n" +
                   $"RewardAmount: {RewardAmount}\n" +
                   $"RewardType: {RewardType}\n" +
                   $"RewardEventType: {RewardEventType}\n" +
                   $"ItemSetId: {ItemSetId}"; ;
        }

        /// <summary>
        /// Only ItemSetId is compared, so rewards with equal ids are equal whatever their other
        /// fields hold.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is not LevelRewards otherReward)
            {
                return false;
            }

            // Compare only the ItemSetId
            return ItemSetId == otherReward.ItemSetId;
        }
    }
}
