/*
 * Reads a card data JSON file in the constructor but deserializes it lazily, on the first request
 * for the card data or either date. Deserializing uses the given serializer, or a
 * DefaultJsonSerializer when none is given. The release date string is parsed again on each read.
 */
using System;
using System.Globalization;
using System.IO.Abstractions;
using MatchLogic;
using SharedLogicUtils.source.Utils;

namespace SharedLogicUtils.source.CardData
{
    public class JsonCardDataProvider : ICardDataProvider
    {
        protected readonly string jsonText;
        protected readonly IJsonSerializer jsonSerializer;
        private readonly Lazy<MatchLogic.CardData> cardData;

        public JsonCardDataProvider(string filePath, IJsonSerializer jsonSerializer = null)
        {
            // A missing or unreadable file throws here, at construction, not on first use.
            jsonText = System.IO.File.ReadAllText(filePath);
            this.jsonSerializer = jsonSerializer ?? new DefaultJsonSerializer();

            // With the default mode, Lazy<T> runs DeserializeCardData at most once, even across
            // threads, and caches the result. If the call throws, the exception is cached and
            // rethrown on later reads.
            cardData = new Lazy<MatchLogic.CardData>(DeserializeCardData);
        }

        public MatchLogic.CardData GetCardData() => cardData.Value;

        protected virtual MatchLogic.CardData DeserializeCardData() =>
            jsonSerializer.DeserializeObject<MatchLogic.CardData>(jsonText);

        /// <summary>
        /// An empty or null string maps to DateTime.MinValue. Otherwise parsing is
        /// culture-invariant, and AdjustToUniversal converts a value that carries an offset to UTC.
        /// </summary>
        public DateTime CardDataReleaseDate =>
            string.IsNullOrEmpty(cardData.Value.CardDataReleaseDate) ? DateTime.MinValue :
            DateTime.Parse(cardData.Value.CardDataReleaseDate, CultureInfo.InvariantCulture,
                DateTimeStyles.AdjustToUniversal);

        /// <summary>
        /// DateTime.MinValue formats as 1/1/0001 12:00:00 AM.
        /// </summary>
        public string SourceBuildDate => CardDataReleaseDate.ToString("M/d/yyyy h:mm:ss tt", CultureInfo.InvariantCulture);
    }
}
