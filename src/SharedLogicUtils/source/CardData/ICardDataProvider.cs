/*
 * Contract for getting card data together with its release date and a build date string.
 */
using System;
using MatchLogic;

namespace SharedLogicUtils.source.CardData
{
    public interface ICardDataProvider
    {
        MatchLogic.CardData GetCardData();
        DateTime CardDataReleaseDate { get; }
        string SourceBuildDate { get; }
    }
}
