using SharedLogicUtils.source.DataTypes.Season;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedLogicUtils.source.DataTypes.Ranking
{
    /// <summary>
    /// Array-based counterpart of Season.LeagueData, used by SeasonData; ranks are expected to be
    /// ordered by rising expLimit.
    /// </summary>
    [Serializable]
    public class LeagueData
    {
        /// <summary>
        /// The name of this league.
        /// </summary>
        public string leagueName;
        /// <summary>
        /// The color in Hex that should be used to color the league icon and name.
        /// </summary>
        public string leagueColorHex;
        /// <summary>
        /// The name of the image to be used to be used as the border of the league icon.
        /// </summary>
        public string leagueFrame;
        /// <summary>
        /// The description information about this league.
        /// </summary>
        public string leagueInfo;
        /// <summary>
        /// The list of rank within this league with ordered from lowest to highest.
        /// </summary>
        public RankData[] rankData;
    }

    /// <summary>
    /// Carries the same rank logic as LeagueRankConfigContent over arrays; the two must be changed
    /// together to keep results equal.
    /// </summary>
    [Serializable]
    public class SeasonData
    {
        /// <summary>
        /// The ID of this season.
        /// </summary>
        public uint seasonID;
        /// <summary>
        /// This will be in the form "{MM/dd/yyyy}.
        /// </summary>
        public DateTime endDate;
        public string seasonInfo;
        public string bannerAssetName;
        public LeagueData[] leagueData;
        /// <summary>
        /// A collection of prize pools for end of season rewards, accesible by index by the year [1-4]. Each prize pool is defined as a collection of prize ids, which
        /// correcpsond to "defont" or "mythos" reward packages respectively.
        /// </summary>
        public Dictionary<uint, string[]> prizes;

        /// <summary>
        /// Given the expirience, identifies which league this player is in.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public string GetLeagueByEXP(uint currentExp)
        {
            // Scans assume expLimit never decreases across leagues and ranks in order; a rank is
            // accepted while currentExp is at least the previous accepted limit.
            uint lastDivisionExpLimit = 0;
            string leagueName = "";

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData Division in league.rankData)
                {
                    if (currentExp >= lastDivisionExpLimit && Division.expLimit >= lastDivisionExpLimit)
                    {
                        leagueName = league.leagueName;
                        lastDivisionExpLimit = Division.expLimit;
                    }
                }
            }

            return leagueName;
        }

        /// <summary>
        /// Given the input expirience, identifies the new expirience for the next season.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public uint GetNewSeasonExp(uint currentExp)
        {
            // The tier is the 1-based count of accepted ranks; the target is rankLoss + 1 ranks
            // below it.
            uint playerRankLevel = GetLeagueTierByEXP(currentExp);
            RankData playerRankData = GetRankByEXP(currentExp);

            uint rankLoss = playerRankData.seasonEndRankLoss;
            uint rankBonus = playerRankData.seasonEndRankExpBonus;

            int iterator = 0;
            uint startExp = 0;

            // Unsigned subtraction wraps when the loss reaches past the first rank, leaving
            // startExp at 0.
            playerRankLevel = playerRankLevel - (rankLoss + 1u);
            if (playerRankLevel > 0)
            {
                for (int i = 0; i < leagueData.Length; i++)
                {
                    for (int j = 0; j < leagueData[i].rankData.Length; j++)
                    {
                        if ((uint)iterator == playerRankLevel)
                        {
                            if (j == 0 && i > 0) // we are next division up
                            {
                                startExp = leagueData[i - 1].rankData[leagueData[i - 1].rankData.Length - 1].expLimit;
                            }
                            else if (j > 0) // we are next subdivision in this division
                            {
                                startExp = leagueData[i].rankData[j - 1].expLimit;
                            }
                            else // we are subdivision 0, division 0
                            {
                                startExp = 0;
                            }
                        }
                        iterator++;
                    }
                }
            }

            // Returns the floor under startExp's rank, plus the bonus only when the rank has a
            // loss.
            return GetLeagueFloorCeilingByEXP(startExp).Item1 + (rankLoss > 0 ? rankBonus : 0u);
        }

        /// <summary>
        /// Given the input expirience, count how many divisions this player is in due to the fact that we store
        /// divisions in subdivisions.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public uint GetLeagueTierByEXP(uint currentExp)
        {
            uint lastDivisionExpLimit = 0;
            uint TierInt = 0;

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData Division in league.rankData)
                {
                    if (currentExp >= lastDivisionExpLimit && Division.expLimit >= lastDivisionExpLimit)
                    {
                        TierInt++;
                        lastDivisionExpLimit = Division.expLimit;
                    }
                }
            }

            return TierInt;
        }

        /// <summary>
        /// Given the input expirience, identify the division which this player is in.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public RankData GetRankByEXP(uint currentExp)
        {
            // Throws unless leagueData and the first and last leagues have ranks.
            uint lastExpLimit = 0;
            RankData dir = leagueData[0].rankData[0];

            // Exp above the top rank limit is held at that limit before the scan.
            if (currentExp > leagueData[leagueData.Length - 1].rankData[leagueData[leagueData.Length - 1].rankData.Length - 1].expLimit)
            {
                currentExp = leagueData[leagueData.Length - 1].rankData[leagueData[leagueData.Length - 1].rankData.Length - 1].expLimit;
            }

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData Division in league.rankData)
                {
                    if (currentExp >= lastExpLimit && Division.expLimit >= lastExpLimit)
                    {
                        dir = Division;
                        lastExpLimit = Division.expLimit;
                    }
                }
            }
            return dir;
        }

        /// <summary>
        /// Given season end progresion, get the divison limit representaing loss ranking.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public uint GetSeasonEndRankLoss(uint currentExp)
        {
            uint lastExpLimit = 0;
            uint rankLoss = 0;
            // dir is unused here; the result is the season-end loss of the last accepted rank.
            RankData dir = leagueData[0].rankData[0];

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData Division in league.rankData)
                {
                    if (currentExp >= lastExpLimit && Division.expLimit >= lastExpLimit)
                    {
                        rankLoss = Division.seasonEndRankLoss;
                        lastExpLimit = Division.expLimit;
                    }
                }
            }
            return rankLoss;
        }

        /// <summary>
        /// Given the input expirience, identifies the current floor and ceiling of leagues.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public Tuple<uint, uint> GetLeagueFloorCeilingByEXP(uint currentExp)
        {
            // Item1 is the previous accepted limit, Item2 the current one; exp 150 with limits
            // 100, 200, 300 yields (100, 200).
            uint lastDivisionExpLimit = 0;
            uint previousDivisionLimit = 0;

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData Division in league.rankData)
                {
                    if (currentExp >= lastDivisionExpLimit && Division.expLimit >= lastDivisionExpLimit)
                    {
                        previousDivisionLimit = lastDivisionExpLimit;
                        lastDivisionExpLimit = Division.expLimit;
                    }
                }
            }

            return new Tuple<uint, uint>(previousDivisionLimit, lastDivisionExpLimit);
        }

        /// <summary>
        /// Search for the exp boundary of the league in which the input exp is in defined as the minimum exp hold.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public uint GetMinEXPForLeague(uint currentExp)
        {
            // Returns the top limit of the last whole league at or below currentExp, or 0 within
            // the first league.
            uint lastMin = 0;
            uint lastMax = 0;

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData Division in league.rankData)
                {
                    if (Division.expLimit > currentExp)
                    {
                        return lastMin;
                    }
                    else if (Division.expLimit >= lastMax)
                    {
                        lastMax = Division.expLimit;
                    }
                }
                lastMin = lastMax;
            }
            return lastMin;
        }

        #region Utility Functions

        /// <summary>
        /// The highest exp limit of all ranks.
        /// </summary>
        public uint ExpLimit
        {
            get
            {
                uint lastDivisionLimit = 0;

                foreach (LeagueData league in leagueData)
                {
                    foreach (RankData Division in league.rankData)
                    {
                        if (Division.expLimit >= lastDivisionLimit)
                        {
                            lastDivisionLimit = Division.expLimit;
                        }
                    }
                }

                return lastDivisionLimit;
            }
        }

        #endregion

        public LeagueData GetLeagueData(string leagueName)
        {
            // The loop variable hides the leagueData field inside this loop; the match ignores
            // case through ToLower.
            foreach (LeagueData leagueData in leagueData)
            {
                if (leagueData.leagueName.ToLower() == leagueName.ToLower())
                {
                    return leagueData;
                }
            }
            return null;
        }
    }
}
