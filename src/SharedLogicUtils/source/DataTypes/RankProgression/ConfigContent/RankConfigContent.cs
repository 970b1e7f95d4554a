/*
 * Holds per-league ranked reward values and looks them up by league name: each Try method scans
 * rankRewardEntries in order, matches names without regard to case, and returns the first matching
 * entry's win value, loss value or win streak bonus.
 */
using System;
using System.Collections.Generic;

// ReSharper disable once CheckNamespace
namespace SharedLogicUtils.source.DataTypes.RankProgression.ConfigContent
{
    [Serializable]
    public class RankConfigContent
    {
        public List<RewardEntries> rankRewardEntries;

        public RankConfigContent()
        {
            rankRewardEntries = new List<RewardEntries>();
        }

        /// <summary>
        /// The copy gets its own list, so adding or removing entries leaves the source list
        /// unchanged; the RewardEntries objects themselves are shared, since RewardEntries is a
        /// class.
        /// </summary>
        public RankConfigContent(RankConfigContent copy)
        {
            rankRewardEntries = new List<RewardEntries>();
            RewardEntries[] rankRewardEntriesCopy = new RewardEntries[copy.rankRewardEntries.Count];
            copy.rankRewardEntries.CopyTo(rankRewardEntriesCopy);
            rankRewardEntries.AddRange(rankRewardEntriesCopy);
        }

        /// <summary>
        /// On no match the out value stays 0 and the method returns false, so callers can tell a
        /// missing league from a configured value of 0.
        /// </summary>
        public bool TryGetWinValueByLeagueName(string leagueName, out int winValue)
        {
            winValue = 0;
            foreach (var rewardData in rankRewardEntries)
            {
                if (rewardData.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    winValue = rewardData.winValue;
                    return true;
                }
            }

            return false;
        }

        public bool TryGetLossValueByLeagueName(string leagueName, out int lossValue)
        {
            lossValue = 0;
            foreach (var rewardData in rankRewardEntries)
            {
                if (rewardData.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    lossValue = rewardData.lossValue;
                    return true;
                }
            }

            return false;
        }

        public bool TryGetWinStreakBonusByLeagueName(string leagueName, out int streakBonus)
        {
            streakBonus = 0;
            foreach (var rewardData in rankRewardEntries)
            {
                if (rewardData.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    streakBonus = rewardData.winStreakBonus;
                    return true;
                }
            }

            return false;
        }
    }
}
