/*
 * Serializable records for rank progression. A league holds display fields and a list of ranks,
 * and each rank carries an experience limit, season-end loss and bonus values, and a reward.
 */
using System;
using System.Collections.Generic;
using SharedLogicUtils.source.DataTypes.RankProgression.ConfigContent;

namespace SharedLogicUtils.source.DataTypes.RankProgression.DataObjects
{
    [Serializable]
    public class LeagueData
    {
        public string leagueName;
        public string leagueColorHex;
        public string leagueFrame;
        public string leagueInfo;
        public List<RankData> rankData;

        /// <summary>
        /// Leaves every field at its default; the other constructor sets only the name and the rank
        /// list.
        /// </summary>
        public LeagueData() { }
        
        public LeagueData(string leagueName, List<RankData> rankData)
        {
            this.leagueName = leagueName;
            this.rankData = rankData;
        }
    }
    
    [Serializable]
    public class RankData
    {
        public string rankName;
        public string rankImage;
        public uint expLimit;
        public uint seasonEndRankLoss;
        public uint seasonEndRankExpBonus;
        public RewardEntries reward;
    }

    public class RewardData
    {
        public string itemSet;
    }

    public class SeasonCurrentData
    {
        public uint seasonID;
    }
}
