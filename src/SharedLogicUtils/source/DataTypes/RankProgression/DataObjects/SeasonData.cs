/*
 * Holds one season's id, end date, banner, league ladder and prizes, and answers the same
 * experience lookups as the league config by walking the leagueData array rank by rank with a
 * rising barrier. Here GetNewSeasonExp uses experience unscaled, and GetRankByEXP has no empty
 * check, so several lookups need at least one league with ranks.
 */
using System;
using System.Collections.Generic;

namespace SharedLogicUtils.source.DataTypes.RankProgression.DataObjects
{
    [Serializable]
    public class SeasonData
    {
        public uint seasonID;
        public DateTime endDate;
        public string seasonInfo;
        public string bannerAssetName;
        public LeagueData[] leagueData;
        public Dictionary<uint, string[]> prizes;

        //CURRENT EXP IS TOTAL LIFETIME EARNED EXP
        public string GetLeagueByEXP(uint currentExp)
        {
            // The barrier starts at 0 and rises to each taken rank's limit; the league of the last
            // taken rank is returned, or an empty string when no league has ranks. With limits
            // 100, 200, 300 and 150 experience, the rank with limit 200 is the last taken.
            uint checkingExpBarrier = 0;
            string currentLeagueName = "";
            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    if (currentExp >= checkingExpBarrier && rank.expLimit >= checkingExpBarrier)
                    {
                        currentLeagueName = league.leagueName;
                        checkingExpBarrier = rank.expLimit;
                    }
                }
            }
            return currentLeagueName;
        }

        /// <summary>
        /// IN USE FOR RESET LE
        /// </summary>
        /// <param name="currentExp">current LIFETIME exp</param>
        /// <returns>new exp range for the next season</returns>
        public uint GetNewSeasonExp(uint currentExp)
        {
            //start of EXP autobump in the new season logic
            uint tierToSearch = GetLeagueTierByEXP(currentExp);
            // GetRankByEXP reads the first rank of the first league, so this throws on an empty
            // ladder.
            RankData data = GetRankByEXP(currentExp);
            uint seasonEndRankLoss = data.seasonEndRankLoss;
            uint expBonus = data.seasonEndRankExpBonus;
            int rankIndex = 0;
            uint floorEXP = 0;
            // The one-based tier minus the loss and one is the zero-based flat index of the target
            // rank: limits 100, 200, 300, 400, 350 experience (tier 4) and a loss of 1 give index
            // 2; a loss of 0 targets the current rank. Index 0, or one no rank reaches, leaves
            // floorEXP at 0.
            tierToSearch -= (seasonEndRankLoss + 1);

            if (tierToSearch > 0)
            {
                for (int i = 0; i < leagueData.Length; i++)
                {
                    for (int j = 0; j < leagueData[i].rankData.Count; j++)
                    {
                        // floorEXP becomes the limit of the rank before the target, from the same
                        // league or the end of the previous one; in the example 200, whose rank
                        // floor is 200, so 200 plus seasonEndRankExpBonus is returned, the bonus
                        // only when the loss is above 0.
                        if (rankIndex == tierToSearch)
                        {
                            if (j == 0 && i > 0)
                            {
                                floorEXP =
                                    leagueData[i - 1].rankData[leagueData[i - 1].rankData.Count - 1]
                                        .expLimit;
                            }
                            else if (j > 0)
                            {
                                floorEXP = leagueData[i].rankData[j - 1].expLimit;
                            }
                            else
                            {
                                floorEXP = 0;
                            }
                        }
                        rankIndex++;
                    }
                }
            }
            //end of EXP autobump in the new season logic

            return GetLeagueFloorCeilingByEXP(floorEXP).Item1 + (seasonEndRankLoss > 0 ? expBonus : 0);
        }

        /// <summary>
        /// Note could use rank index
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public uint GetLeagueTierByEXP(uint currentExp)
        {
            // Returns the one-based position of the rank the walk ends on; 0 only when there are
            // no ranks.
            uint checkingExpBarrier = 0;
            uint tier = 0;
            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    if (currentExp >= checkingExpBarrier && rank.expLimit >= checkingExpBarrier)
                    {
                        tier++;
                        checkingExpBarrier = rank.expLimit;
                    }
                }
            }

            return tier;
        }

        public RankData GetRankByEXP(uint currentExp)
        {
            uint checkingExpBarrier = 0;
            // The fallback is read before any check, so an empty array or empty first league
            // throws.
            RankData rankData = leagueData[0].rankData[0];

            //holds the exp at the top of the ladder if the player is past it
            if (currentExp > leagueData[^1].rankData[^1].expLimit)
            {
                // Experience above the top limit is held at it, so the walk ends on the top rank.
                currentExp = leagueData[^1].rankData[^1].expLimit;
            }

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    if (currentExp >= checkingExpBarrier && rank.expLimit >= checkingExpBarrier)
                    {
                        rankData = rank;
                        checkingExpBarrier = rank.expLimit;
                    }
                }
            }

            return rankData;
        }

        public uint GetSeasonEndRankLoss(uint currentExp)
        {
            uint checkingExpBarrier = 0;
            uint seasonEndRankLoss = 0;
            // The first rank is read up front, so an empty ladder throws; the result is the loss
            // of the rank the walk ends on, unclamped.
            RankData rankData = leagueData[0].rankData[0];

            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    if (currentExp >= checkingExpBarrier && rank.expLimit >= checkingExpBarrier)
                    {
                        seasonEndRankLoss = rank.seasonEndRankLoss;
                        checkingExpBarrier = rank.expLimit;
                    }
                }
            }

            return seasonEndRankLoss;
        }

        /// <summary>
        /// Item1 is the barrier before the last taken rank, Item2 that rank's limit: 150 over 100,
        /// 200, 300 gives (100, 200), and 200 gives (200, 300).
        /// </summary>
        public Tuple<uint,uint> GetLeagueFloorCeilingByEXP(uint currentExp)
        {
            uint checkingExpBarrier = 0;
            uint checkingExpBarrierFloor = 0;
            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    if (currentExp >= checkingExpBarrier && rank.expLimit >= checkingExpBarrier)
                    {
                        checkingExpBarrierFloor = checkingExpBarrier;
                        checkingExpBarrier = rank.expLimit;
                    }
                }
            }

            return new Tuple<uint, uint>(checkingExpBarrierFloor, checkingExpBarrier);
        }

        /// <summary>
        /// The floor moves only after a whole league is passed, to the highest limit so far:
        /// leagues [100, 200] and [300, 400] map 250 to 200, 50 to 0 and 500 to 400.
        /// </summary>
        public uint GetMinEXPForLeague(uint currentExp)
        {
            uint checkingExpBarrierFloor = 0;
            uint checkingExpBarrier = 0;
            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    if (rank.expLimit > currentExp)
                    {
                        return checkingExpBarrierFloor;
                    }
                    if (rank.expLimit >= checkingExpBarrier)
                    {
                        checkingExpBarrier = rank.expLimit;
                    }
                }

                checkingExpBarrierFloor = checkingExpBarrier;
            }

            return checkingExpBarrierFloor;
        }

        /// <summary>
        /// Highest rank limit in the ladder, 0 when no league has ranks.
        /// </summary>
        public uint ExpLimit
        {
            get
            {
                uint checkingExpBarrier = 0;

                foreach (LeagueData league in leagueData)
                {
                    foreach (RankData rank in league.rankData)
                    {
                        if (rank.expLimit >= checkingExpBarrier)
                        {
                            checkingExpBarrier = rank.expLimit;
                        }
                    }
                }

                return checkingExpBarrier;
            }
        }

        /// <summary>
        /// Matches names case-insensitively through ToLower and returns the first hit, or null.
        /// </summary>
        public LeagueData GetLeagueData(string leagueName)
        {
            foreach (LeagueData League in leagueData)
            {
                if (League.leagueName.ToLower() == leagueName.ToLower())
                {
                    return League;
                }
            }

            return null;
        }
    }
}
