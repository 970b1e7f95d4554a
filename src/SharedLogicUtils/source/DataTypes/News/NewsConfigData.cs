/*
 * Shapes for news content read from a config document. A news set carries overflow ids and pages,
 * and each page holds banner assets and content entries of one of several kinds. The constructors
 * fill the lists, so a new page is ready for AddContentEntry.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;


namespace SharedLogicUtils.source.DataTypes.News
{
    [Serializable]
    public class NewsConfigData
    {
        /// <summary>
        /// Document id and key used to look up the news in config.
        /// </summary>
        [JsonIgnore] public const string DOC_NEWS = "news_0.0";
        [JsonIgnore] public const string KEY_NEWS = "news";

        public string news_id;

        public string overflow_label_id;

        public string overflow_banner_id;

        /// <summary>
        /// False when the pages are null or empty, so callers can skip a news set that has nothing
        /// to show.
        /// </summary>
        [JsonIgnore] public bool HasData => (news_pages != null) && (news_pages.Count > 0);

        public List<NewsPageData> news_pages = new List<NewsPageData>();
    }

    [Serializable]
    public class NewsPageData
    {
        public string headerLocId;
        public List<string> bannerAssets;
        public string supportedMode;
        public List<NewsContentEntryData> entriesInPage;

        [JsonIgnore]
        public string FirstBannerAsset => ((bannerAssets != null) ? ((bannerAssets.Count > 0) ? bannerAssets[0] : "") : "");

        public NewsPageData()
        {
            bannerAssets = new List<string>();
            entriesInPage = new List<NewsContentEntryData>();
        }

        public NewsPageData(string headerId, string bannerName)
        {
            bannerAssets = new List<string>() { bannerName };
            entriesInPage = new List<NewsContentEntryData>();
            headerLocId = headerId;
        }

        public NewsPageData(string headerId, List<string> bannerNameList)
        {
            // Stores the caller's list itself, so later changes to that list show up in this page.
            bannerAssets = bannerNameList;
            entriesInPage = new List<NewsContentEntryData>();
            headerLocId = headerId;
        }

        /// <summary>
        /// Returns this so that calls can chain, as in new NewsPageData(h,
        /// b).AddContentEntry(x).AddContentEntry(y).
        /// </summary>
        public NewsPageData AddContentEntry(NewsContentEntryData contentEntryData)
        {
            entriesInPage.Add(contentEntryData);
            return this;
        }
    }

    [Serializable]
    public class NewsContentEntryData
    {
        public NewsContentType NewsContentType;
        public string titleLocId;
        public string bodyLocId;

        //Instead of doing a dictionary of all the decks, make a list of deck IDs and the decklist can handle passing back the correct info.
        public List<string> deckDefinitionIDs;

        public NewsContentEntryData()
        {
            // Sets the type to NewsContentType.Count, while the other two constructors set
            // TitleBody or DeckGrid.
            NewsContentType = NewsContentType.Count;
            titleLocId = "";
            bodyLocId = "";
            deckDefinitionIDs = new List<string>();
        }

        /// <summary>
        /// Leaves deckDefinitionIDs null, unlike the parameterless constructor.
        /// </summary>
        public NewsContentEntryData(string title, string body)
        {
            NewsContentType = NewsContentType.TitleBody;
            titleLocId = title;
            bodyLocId = body;
        }

        /// <summary>
        /// Leaves bodyLocId null and keeps the caller's deck id list as it is.
        /// </summary>
        public NewsContentEntryData(string title, List<string> deckIDs)
        {
            NewsContentType = NewsContentType.DeckGrid;
            titleLocId = title;
            deckDefinitionIDs = deckIDs;
        }
    }
}
