using System;
using System.Collections.Generic;
using System.Linq;

namespace SharedLogicUtils.source.DataTypes.Season
{
    /// <summary>
    /// Stores the season reward's metadata for an end-of-season prize.
    /// </summary>
    public class RewardData
    {
        /// <summary>
        /// The item set id. For now, the amount obtained per itemSet is 1.
        /// </summary>
        public string itemSet;
    };

    /// <summary>
    /// A container for the reward <see cref="Season"/> information. This class is obfuscated in favor
    /// of <see cref="SeasonConfigContent"/>.
    /// </summary>
    public class SeasonCurrentData
    {
        /// <summary>
        /// The ID of the current season. This is used to deterimne which season was played from the matchmake request. 
        /// For seasons where rewards exist we'll also need to award based on these.
        /// </summary>
        public UInt32 seasonID;
    }

    /// <summary>
    /// Stores the reward <see cref="Season"/> information for configuration. This is typically retrieved from the `SeasonCurrentData` (as of 6/21/2021)
    /// where the season is currently active, in addition with other information such as: season end rewards, and banner asset name. 
    /// Most of this information is optional, but for the purposes of <see cref="Season"/>, only `seasonID` is required, with the optional addition 
    /// of `seasonEndRewardsContent`.
    /// <br/>
    /// Serializable such that fields, even private fields, can be marked to unity without issues.
    /// </summary>
    [Serializable]
    public class SeasonConfigContent
    {
        public uint seasonID;
        public string bannerAssetName;
        public string endDate;
        public string seasonTitleDate;

        /// <summary>
        /// A container for in-depth information on the prize reward pools.
        /// </summary>
        public SeasonRewardsConfigContent seasonEndRewardsContent;

        /// <summary>
        /// A container for in-depth information on the divisions and ranks available to players.
        /// </summary>
        public LeagueRankConfigContent leagueRankContent;

        /// <summary>
        /// A container for in-depth information on EXP counting based on win/loss.
        /// </summary>
        public RankConfigContent rankContent;

        /// <summary>
        /// Sub-containers are created up front so consumers and the copy constructor never see null
        /// members.
        /// </summary>
        public SeasonConfigContent()
        {
            seasonEndRewardsContent = new SeasonRewardsConfigContent();
            leagueRankContent = new LeagueRankConfigContent();
            rankContent = new RankConfigContent();
        }

        public SeasonConfigContent(uint pID)
        {
            seasonID = pID;
            seasonEndRewardsContent = new SeasonRewardsConfigContent();
            leagueRankContent = new LeagueRankConfigContent();
            rankContent = new RankConfigContent();
        }

        /// <summary>
        /// Builds a copy for a new season id; seasonTitleDate is not carried over.
        /// </summary>
        public SeasonConfigContent(SeasonConfigContent copy, uint pID)
        {
            seasonID = pID;
            bannerAssetName = copy.bannerAssetName;
            endDate = copy.endDate;

            // Lists and dictionaries are rebuilt, but the PrizeInfo, RewardEntries and LeagueData
            // objects inside are shared with the source, so editing one affects both.
            seasonEndRewardsContent = new SeasonRewardsConfigContent(copy.seasonEndRewardsContent);
            leagueRankContent = new LeagueRankConfigContent(copy.leagueRankContent);
            rankContent = new RankConfigContent(copy.rankContent);
        }
    }

    /// <summary>
    /// Stores the prize information for configuration.
    /// </summary>
    [Serializable]
    public class PrizeInfo
    {
        /// <summary>
        /// An enum refering to which separate pools this prize can exist in.
        /// </summary>
        public enum PRIZETYPE
        {
            LEAGUE_REWARD,
            POST_SEASON_REWARD
        }

        public PRIZETYPE prizeType;
        public string prizeID;

        public PrizeInfo() { }

        public PrizeInfo(PRIZETYPE pPrizeType, string pPrizeID)
        {
            prizeType = pPrizeType;
            prizeID = pPrizeID;
        }

        public PrizeInfo(PrizeInfo copy)
        {
            prizeType = copy.prizeType;
            prizeID = copy.prizeID;
        }
    }

    /// <summary>
    /// A container for storing season prize reward pools, indexed by a name.
    /// <br/>
    /// Serializable such that fields, even private fields, can be marked to unity without issues.
    /// </summary>
    [Serializable]
    public class SeasonRewardsConfigContent
    {
        /// <summary>
        /// The prize packages for the years 1-4 sequenced by prizes respectively.
        /// </summary>
        public Dictionary<string, List<PrizeInfo>> seasonRewards;

        public SeasonRewardsConfigContent()
        {
            seasonRewards = new Dictionary<string, List<PrizeInfo>>();
        }

        public SeasonRewardsConfigContent(SeasonRewardsConfigContent copy)
        {
            seasonRewards = new Dictionary<string, List<PrizeInfo>>();

            // Throws if copy.seasonRewards is null; each league's list is new, its PrizeInfo items
            // are the same instances.
            foreach (KeyValuePair<string, List<PrizeInfo>> leagueInfoKVP in copy.seasonRewards)
            {
                PrizeInfo[] lKVP = new PrizeInfo[leagueInfoKVP.Value.Count];
                leagueInfoKVP.Value.CopyTo(lKVP);

                seasonRewards.Add(leagueInfoKVP.Key, lKVP.ToList());
            }
        }
    }

    /// <summary>
    /// Stores the ranking/division expirience percentages.
    /// </summary>
    [Serializable]
    public class RankConfigContent
    {
        public List<RewardEntries> rewardEntries;

        public RankConfigContent()
        {
            rewardEntries = new List<RewardEntries>();
        }

        public RankConfigContent(RankConfigContent copy)
        {
            rewardEntries = new List<RewardEntries>();

            // Copies references into a new list; the RewardEntries objects themselves are shared
            // with the source.
            RewardEntries[] rEntries = new RewardEntries[copy.rewardEntries.Count];
            copy.rewardEntries.CopyTo(rEntries);
            rewardEntries.AddRange(rEntries);
        }

        /// <summary>
        /// Each lookup returns the first entry whose name matches ignoring case and outputs 0 when
        /// none matches; a null entry name throws.
        /// </summary>
        public bool TryGetWinValueByLeagueName(string leagueName, out int winValue)
        {
            winValue = 0;

            foreach(RewardEntries re in rewardEntries)
            {
                if(re.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    winValue = re.winValue;
                    return true;
                }
            }

            return false;
        }

        public bool TryGetLossValueByLeagueName(string leagueName, out int lossValue)
        {
            lossValue = 0;

            foreach (RewardEntries re in rewardEntries)
            {
                if (re.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    lossValue = re.lossValue;
                    return true;
                }
            }

            return false;
        }

        public bool TryGetWinStreakBonusByLeagueName(string leagueName, out int streakBonus)
        {
            streakBonus = 0;

            foreach (RewardEntries re in rewardEntries)
            {
                if (re.name.Equals(leagueName, StringComparison.OrdinalIgnoreCase))
                {
                    streakBonus = re.winStreakBonus;
                    return true;
                }
            }

            return false;
        }
    }

    [Serializable]
    public class RewardEntries
    {
        /// <summary>
        /// The name of the league.
        /// </summary>
        public string name;
        
        /// <summary>
        /// The amount of exp given per won game.
        /// </summary>
        public int winValue;
        
        /// <summary>
        /// The amount of exp taken per lost game.
        /// </summary>
        public int lossValue;

        /// <summary>
        /// The amount of exp given to the player who has the longest current win streak in each league.
        /// The purpose is so that we encourage players to win consecutively, leagues as well.
        /// </summary>
        public int winStreakBonus;
    }

    /// <summary>
    /// Stores the divisions, and subdivisions of the `SeasonConfigContent` (as of 6/21/2021).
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
        public List<RankData> rankData;
    }

    /// <summary>
    /// Stores a single rank of a league.
    /// </summary>
    [Serializable]
    public class RankData
    {
        /// <summary>
        /// The name of this rank.
        /// </summary>
        public string rankName;
        /// <summary>
        /// The filename of the image associated with this rank.
        /// </summary>
        public string rankImage;
        /// <summary>
        /// This rank's exp limit.
        /// </summary>
        public uint expLimit;
        /// <summary>
        /// The amount by which a player's exp is decreased after the season ends while being in this rank.
        /// </summary>
        public uint seasonEndRankLoss;
        /// <summary>
        /// The amount by which a player's exp is increased after the season ends while being in this rank.
        /// </summary>
        public uint seasonEndRankExpBonus;
    }

    /// <summary>
    /// Stores the cumulative containment of `RankData` ordered by thier expirience limit from lowest to highest.
    /// </summary>
    [Serializable]
    public class LeagueRankConfigContent
    {
        public List<LeagueData> leagueData;

        public LeagueRankConfigContent()
        {
            leagueData = new List<LeagueData>();
        }

        public LeagueRankConfigContent(LeagueRankConfigContent copy)
        {
            leagueData = new List<LeagueData>();

            // Only the list is new; LeagueData instances and their rank lists are shared with the
            // source.
            LeagueData[] lData = new LeagueData[copy.leagueData.Count];
            copy.leagueData.CopyTo(lData);

            leagueData.AddRange(lData);
        }

        /// <summary>
        /// Given the expirience, identifies which league this player is in.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public string GetLeagueByEXP(uint currentExp)
        {
            // All rank scans below walk leagues and ranks in list order and accept a rank while
            // currentExp is at least the previous accepted limit, so they assume expLimit never
            // decreases across the whole sequence. With limits 100, 200, 300 and exp 150, ranks at
            // 100 and 200 are accepted and the scan ends on the 200 rank.
            uint lastDivisionExpLimit = 0;
            // Stays empty when no league has ranks.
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
            // The tier is the 1-based count of accepted ranks, and end-of-season loss is that many
            // ranks down.
            uint playerRankLevel = GetLeagueTierByEXP(currentExp);
            RankData playerRankData = GetRankByEXP(currentExp);

            uint rankLoss = playerRankData.seasonEndRankLoss;
            uint rankBonus = playerRankData.seasonEndRankExpBonus;

            int iterator = 0;
            uint startExp = 0;

            // Unsigned subtraction: when rankLoss + 1 exceeds the tier the result wraps to a huge
            // value, no rank index matches and startExp stays 0. With tier 5 and loss 2 the target
            // index is 2.
            playerRankLevel = playerRankLevel - (rankLoss + 1u);
            if (playerRankLevel > 0)
            {
                for (int i = 0; i < leagueData.Count; i++)
                {
                    for (int j = 0; j < leagueData[i].rankData.Count; j++)
                    {
                        if ((uint)iterator == playerRankLevel)
                        {
                            // The start is the limit of the rank just below the target index,
                            // taken from the previous league's last rank when the target opens a
                            // league.
                            if (j == 0 && i > 0) // we are next division up
                            {
                                startExp = leagueData[i - 1].rankData[leagueData[i - 1].rankData.Count - 1].expLimit;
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

            // The result is the floor below the rank found for startExp; the bonus is added only
            // when the rank has a loss. With limits 100, 200, 300, 400, tier 5 at exp 450 and loss
            // 2, index 2 gives startExp 200, its floor is 100, plus any bonus.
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
            // Requires at least one league with at least one rank, or indexing throws.
            uint lastExpLimit = 0;
            RankData dir = leagueData[0].rankData[0];

            // Exp above the top limit is held at that limit, so such a player resolves to the top
            // rank.
            if (currentExp > leagueData[leagueData.Count - 1].rankData[leagueData[leagueData.Count - 1].rankData.Count - 1].expLimit)
            {
                currentExp = leagueData[leagueData.Count - 1].rankData[leagueData[leagueData.Count - 1].rankData.Count - 1].expLimit;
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
        /// Same as <see cref="GetLeagueFloorCeilingByEXP(uint)"/> but only the floor.
        /// </summary>
        /// <param name="leagueName"></param>
        /// <returns></returns>
        public uint GetLeagueMinExp(string leagueName)
        {
            // Exact, case-sensitive name match; the floor is the last rank limit of the previous
            // league, and 0 for the first or an unknown league.
            uint value = 0;
            for(int i = 0; i < leagueData.Count; i++)
            {
                if(leagueData[i].leagueName == leagueName)
                {
                    if(i > 0)
                    {
                        value = leagueData[i - 1].rankData[leagueData[i - 1].rankData.Count - 1].expLimit;
                    }
                }
            }
            return value;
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

        /// <summary>
        /// Given season end progresion, get the divison limit representaing loss ranking.
        /// </summary>
        /// <param name="currentExp"></param>
        /// <returns></returns>
        public uint GetSeasonEndRankLoss(uint currentExp)
        {
            // Same scan as GetRankByEXP but without the top-limit reset; dir is unused.
            uint lastExpLimit = 0;
            uint rankLoss = 0;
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
            // Item1 is the limit accepted before the last one, Item2 the last accepted limit. With
            // limits 100, 200, 300 and exp 150 this gives (100, 200).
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
            // Returns the highest limit of the last league fully at or below currentExp, 0 while
            // still inside the first league. With leagues [100, 200] and [300, 400] and exp 350
            // this gives 200.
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
        #endregion

        /// <summary>
        /// Case-insensitive match through ToLower; returns null when not found and throws on a null
        /// name.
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
    }
}
