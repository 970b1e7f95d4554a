/*
 * Holds season prizes as lists of PrizeInfo, each a prize type and id, grouped by string key, plus
 * the RewardEntries type that RankConfigContent reads.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedLogicUtils.source.DataTypes.RankProgression.ConfigContent
{
    [Serializable]
    public class PrizeInfo
    {
        public enum PRIZETYPE 
        {
            LEAGUE_REWARD,
            POST_SEASON_REWARD,
        } // enum
        
        public PRIZETYPE prizeType;
        public string prizeID;

        public PrizeInfo()
        { }
        
        public PrizeInfo(PRIZETYPE pPrizeType, string pPrizeID)
        {
            prizeType = pPrizeType;
            prizeID = pPrizeID;
        } // PrizeInfo pPrizeType pPrizeID
        
        public PrizeInfo(PrizeInfo copy)
        {
            prizeType = copy.prizeType;
            prizeID = copy.prizeID;
        } // PrizeInfo copy
        
    } // class PrizeInfo
    
    [Serializable]
    public class SeasonRewardsConfigContent
    {
        public Dictionary<string, List<PrizeInfo>> seasonRewards;

        public SeasonRewardsConfigContent()
        {
            seasonRewards = new Dictionary<string, List<PrizeInfo>>();
        }
        
        /// <summary>
        /// Builds a new dictionary and a new list per key, so the copy's lists can change on their
        /// own; the PrizeInfo objects in them are the same instances as in the source.
        /// </summary>
        public SeasonRewardsConfigContent(SeasonRewardsConfigContent copy)
        {
            seasonRewards = new Dictionary<string, List<PrizeInfo>>();
            foreach (var keyPair in copy.seasonRewards)
            {
                PrizeInfo[] prizeInfoCopy = new PrizeInfo[keyPair.Value.Count];
                keyPair.Value.CopyTo(prizeInfoCopy);
                seasonRewards.Add(keyPair.Key, prizeInfoCopy.ToList());
            }
        }
    }

    /// <summary>
    /// One league's win value, loss value and win streak bonus, matched by name.
    /// </summary>
    [Serializable]
    public class RewardEntries
    {
        public string name;
        public int winValue;
        public int lossValue;
        public int winStreakBonus;
    }
}
