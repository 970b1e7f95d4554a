/*
 * Bundles one season's id, banner, date strings and its reward, league and rank configs; every
 * constructor creates all three configs, so none of them starts null.
 */
using System;

namespace SharedLogicUtils.source.DataTypes.RankProgression.ConfigContent
{
    [Serializable]
    public class SeasonConfigContent
    {
        public uint seasonID;
        public string bannerAssetName;
        public string endDate;
        public string seasonTitleDate;
        public SeasonRewardsConfigContent seasonRewardsConfigContent;
        public LeagueConfigContent leagueConfigContent;
        public RankConfigContent rankConfigContent;

        public SeasonConfigContent()
        {
            seasonRewardsConfigContent = new SeasonRewardsConfigContent();
            leagueConfigContent = new LeagueConfigContent();
            rankConfigContent = new RankConfigContent();
        }
        
        public SeasonConfigContent(uint pID)
        {
            seasonID = pID;
            seasonRewardsConfigContent = new SeasonRewardsConfigContent();
            leagueConfigContent = new LeagueConfigContent();
            rankConfigContent = new RankConfigContent();
        }
        
        /// <summary>
        /// Copies a season under a new id: strings are carried over and each config goes through
        /// its own copy constructor, so the copy's lists can change without touching the source
        /// lists.
        /// </summary>
        public SeasonConfigContent(SeasonConfigContent copy, uint pID)
        {
            seasonID = pID;
            bannerAssetName = copy.bannerAssetName;
            endDate = copy.endDate;
            seasonTitleDate = copy.seasonTitleDate;
            seasonRewardsConfigContent = new SeasonRewardsConfigContent(copy.seasonRewardsConfigContent);
            leagueConfigContent = new LeagueConfigContent(copy.leagueConfigContent);
            rankConfigContent = new RankConfigContent(copy.rankConfigContent);
        }
    }
}
