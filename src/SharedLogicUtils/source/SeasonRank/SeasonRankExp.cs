using System;

namespace SharedLogicUtils.source.SeasonRank
{
    /// <summary>
    /// Stores the reward entries for each season league. This is retrieved from the `SeasonRankExp` (as of 6/21/2021) configuration.
    /// <br/>
    /// Akin to how Season works, SeasonRank operates in terms of individual seasons.
    /// </summary>
    [Serializable]
    public class SeasonRankExp
    {
        /// <summary>
        /// Starts empty so the lookups below return false rather than throw when no entries are
        /// configured.
        /// </summary>
        public RankRewardEntry[] rewardEntries = new RankRewardEntry[0];

        /// <param name="leagueName"></param>
        /// <param name="winValue"></param>
        /// <returns>true if the name of the entry matches the given `leagueName` case-insensitively.</returns>
        public bool TryGetWinValueByLeagueName(string leagueName, out int winValue)
        {
            // Lookup returns the first entry whose name matches ignoring case; winValue is 0 when
            // none matches.
            winValue = 0;

            foreach (RankRewardEntry rewardEntry in rewardEntries)
            {
                if (rewardEntry.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    winValue = rewardEntry.winValue;
                    return true;
                }
            }

            return false;
        }

        /// <param name="leagueName"></param>
        /// <param name="lossValue"></param>
        /// <returns>true if the name of the entry matches the given `leagueName` case-insensitively.</returns>
        public bool TryGetLossValueByLeagueName(string leagueName, out int lossValue)
        {
            // Same first-match, case-insensitive rule as the win lookup; lossValue is 0 when none
            // matches.
            lossValue = 0;

            foreach(RankRewardEntry rewardEntry in rewardEntries)
            {
                if(rewardEntry.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    lossValue = rewardEntry.lossValue;
                    return true;
                }
            }

            return false;
        }

        /// <param name="leagueName"></param>
        /// <param name="streakBonus"></param>
        /// <returns>true if the name of the entry matches the given `leagueName` case-insensitively.</returns>
        public bool TryGetWinStreakBonusByLeagueName(string leagueName, out int streakBonus)
        {
            // Same first-match rule; streakBonus is 0 when no league matches.
            streakBonus = 0;

            foreach(RankRewardEntry rewardEntry in rewardEntries)
            {
                if (rewardEntry.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    streakBonus = rewardEntry.winStreakBonus;
                    return true;
                }
            }

            return false;
        }
    }
}
