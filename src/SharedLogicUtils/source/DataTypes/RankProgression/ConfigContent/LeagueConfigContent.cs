/*
 * Finds a player's league and rank from total experience over an ordered list of leagues, each
 * holding ranks with an upper experience limit. Several lookups walk every rank of every league
 * with a barrier that starts at 0: a rank is taken while experience is at least the barrier, and
 * the barrier then rises to that rank's limit. GetNewSeasonExp scales experience onto this ladder
 * and drops it by the current rank's season-end loss. Only the constructors assign leagueData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SharedLogicUtils.source.DataTypes.RankProgression.DataObjects;

namespace SharedLogicUtils.source.DataTypes.RankProgression.ConfigContent
{
    [Serializable]
    public class LeagueConfigContent
    {
        /// <summary>
        /// Leagues in ladder order; the examples below take rank limits that rise from the first
        /// league's first rank to the last league's last rank.
        /// </summary>
        public List<LeagueData> leagueData;

        public LeagueConfigContent()
        {
            leagueData = new List<LeagueData>();
        }

        /// <summary>
        /// Builds a new list with the same entries, so adding to or removing from the copy's list
        /// leaves the source list as it was.
        /// </summary>
        public LeagueConfigContent(LeagueConfigContent copy)
        {
            leagueData = new List<LeagueData>();
            LeagueData[] leagueDataCopy = new LeagueData[copy.leagueData.Count];
            copy.leagueData.CopyTo(leagueDataCopy);
            leagueData.AddRange(leagueDataCopy);
        }

        public string GetLeagueByEXP(uint currentExp)
        {
            var league = GetLeagueDataByEXP(currentExp);
            if (league == null)
            {
                return string.Empty;
            }

            return league.leagueName;
        }

        /// <summary>
        /// Returns the league of the last rank the barrier walk takes, the first league if no rank
        /// is taken, or null when there are no leagues.
        /// </summary>
        public LeagueData GetLeagueDataByEXP(uint currentExp)
        {
            uint checkingExpBarrier = 0;
            LeagueData leagueName = leagueData.FirstOrDefault();
            foreach (LeagueData league in leagueData)
            {
                foreach (RankData rank in league.rankData)
                {
                    // With limits 100, 200, 300 and 150 experience, the first two ranks pass and
                    // the third fails (150 < 200), so the rank with limit 200 wins; at exactly 200
                    // the third rank is taken.
                    if (currentExp >= checkingExpBarrier && rank.expLimit >= checkingExpBarrier)
                    {
                        leagueName = league;
                        checkingExpBarrier = rank.expLimit;
                    }
                }
            }

            return leagueName;
        }

        /// <summary>
        /// Flattens all ranks in ladder order and returns the next-to-last limit, or 0 when there
        /// are fewer than two ranks.
        /// </summary>
        public uint GrabSecondLastExpLimit()
        {
            List<RankData> ranks = new List<RankData>();
            foreach (var leagueData in leagueData)
            {
                ranks.AddRange(leagueData.rankData);
            }

            if (ranks.Count < 2)
            {
                return 0;
            }
            
            return ranks[^2].expLimit;
        }
        
        /// <summary>
        /// If previous season exp total was the max then scale the user's exp to this season's exp
        /// </summary>
        public uint DetermineExpScaling(uint currentExp, uint profileDataCurrentSeasonExpLimit)
        {
            //IF last season total exp is 0 then simply return the currentExp
            if (profileDataCurrentSeasonExpLimit == 0)
            {
                return currentExp;
            }
            // Scales by the ratio of this ladder's next-to-last limit to the given limit, in
            // double precision, truncated: next-to-last 300, given limit 600 and 500 experience
            // give 250.
            return (uint)((GrabSecondLastExpLimit() / (double) profileDataCurrentSeasonExpLimit) * currentExp);
        }
        
        /// <summary>
        /// IN USE FOR RESET LE
        /// </summary>
        /// <param name="currentExp">current LIFETIME exp</param>
        /// <returns>new exp range for the next season</returns>
        public uint GetNewSeasonExp(uint currentExp, uint profileDataCurrentSeasonExpLimit)
        {
            currentExp = DetermineExpScaling(currentExp, profileDataCurrentSeasonExpLimit);
            
            //start of EXP autobump in the new season logic
            uint tierToSearch = GetLeagueTierByEXP(currentExp);
            // The current rank supplies the loss and bonus; GetRankByEXP returns null with no
            // leagues or an empty first league, and this read then throws. The result is the floor
            // of the rank holding floorEXP, plus seasonEndRankExpBonus only when the loss is above
            // 0.
            RankData data = GetRankByEXP(currentExp);
            uint seasonEndRankLoss = data.seasonEndRankLoss;
            uint expBonus = data.seasonEndRankExpBonus;
            int rankIndex = 0;
            uint floorEXP = 0;
            // The one-based tier minus the loss and one is the zero-based flat index of the target
            // rank: limits 100, 200, 300, 400, 350 experience (tier 4) and a loss of 1 give index
            // 2, the rank with limit 300. With a loss of 0 the target is the current rank itself,
            // placed at its floor with no bonus.
            tierToSearch -= (seasonEndRankLoss + 1);

            // An index of 0, or one no rank reaches, skips the match and leaves floorEXP at 0, the
            // bottom of the ladder.
            if (tierToSearch > 0)
            {
                for (int i = 0; i < leagueData.Count; i++)
                {
                    for (int j = 0; j < leagueData[i].rankData.Count; j++)
                    {
                        // At the target index floorEXP takes the limit of the rank just before it,
                        // from the same league or the end of the previous one; in the example 200,
                        // whose rank floor is 200, so 200 plus the bonus is returned.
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
            // Counts the ranks the barrier walk takes, the one-based position of the picked rank:
            // 150 over limits 100, 200, 300 gives 2, and 300 or more gives 3.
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
            // Returns null when the first league is missing or has no ranks; otherwise the first
            // rank is the fallback.
            LeagueData league = leagueData.FirstOrDefault();
            if(league == null || league.rankData == null || league.rankData.Count == 0)
                return null;
            
            uint checkingExpBarrier = 0;
            RankData rankData = league.rankData[0];
            
            
            //holds the exp at the top of the ladder if the player is past it
            if (currentExp > leagueData[leagueData.Count - 1].rankData[^1].expLimit)
            {
                // The clamp reads the last rank of the last league, so that league must have
                // ranks.
                currentExp = leagueData[leagueData.Count - 1].rankData[^1].expLimit;
            }

            foreach (LeagueData leagueD in leagueData)
            {
                foreach (RankData rank in leagueD.rankData)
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

        /// <summary>
        /// Returns the last rank limit of the league before the named one; the first league or an
        /// unknown name gives 0, and with duplicate names the last match wins.
        /// </summary>
        public uint GetLeagueMinExp(string leagueName)
        {
            uint leagueMinExp = 0;
            for(int i=0; i<leagueData.Count; i++)
            {
                if (leagueData[i].leagueName == leagueName)
                {
                    if (i > 0)
                    {
                        leagueMinExp = leagueData[i - 1].rankData[leagueData[i - 1].rankData.Count - 1].expLimit;
                    }
                }
            }

            return leagueMinExp;
        }

        /// <summary>
        /// Same walk as GetRankByEXP without clamping; the first league and its first rank are read
        /// up front, so an empty ladder throws.
        /// </summary>
        public uint GetSeasonEndRankLoss(uint currentExp)
        {
            uint checkingExpBarrier = 0;
            uint seasonEndRankLoss = 0;
            LeagueData leagueName = leagueData[0];
            RankData rankData = leagueName.rankData[0];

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
        /// 200, 300 gives (100, 200), 0 gives (0, 100), 350 gives (200, 300).
        /// </summary>
        public Tuple<uint, uint> GetLeagueFloorCeilingByEXP(uint currentExp)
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
        /// The floor moves only after a whole league, to the highest limit so far, giving where the
        /// holding league starts: leagues [100, 200] and [300, 400] map 250 to 200, 50 to 0 and 500
        /// to 400.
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
        /// Highest rank limit in all leagues, or 0 when there are no ranks.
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
        /// Case-insensitive match through ToLower; returns the first hit, or null.
        /// </summary>
        public LeagueData GetLeagueData(string leagueName)
        {
            foreach (LeagueData league in leagueData)
            {
                if (league.leagueName.ToLower() == leagueName.ToLower())
                {
                    return league;
                }
            }

            return null;
        }
        
        /// <summary>
        /// Makeshift way of understanding in the data whether this league's exp is considered "competitive"
        /// </summary>
        public bool IsCompetitiveLeague(LeagueData league)
        {
            // Only the last league counts, compared by name, so any league object with that name
            // returns true.
            if (league == null || string.IsNullOrEmpty(league.leagueName) || leagueData is not {Count: > 0 })
            {
                return false;
            }
            return leagueData.Last().leagueName == league.leagueName;
        }
    }
}
