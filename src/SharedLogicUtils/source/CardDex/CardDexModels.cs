/*
 * Data shapes for the card dex: a per-classification interaction map, expansion details, and the
 * query context and response used to update and read the last-accessed time and per-set status.
 * The context and the response each carry their query name as a constant.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.source.Services.Query.Contexts;
using SharedLogicUtils.source.Services.Query.Responses;
using System;

namespace SharedLogicUtils.source.CardDex
{
    [Serializable]
    public class CardDexExpansionStatus
    {
        /// <summary>
        /// Serialized under the name InteractMap, so renaming this field does not change the JSON.
        /// </summary>
        [JsonProperty("InteractMap")]
        public Dictionary<CardDexClassification, bool> HasInteractedWithCompletedClassificationMap = new Dictionary<CardDexClassification, bool>();

        [JsonConstructor]
        public CardDexExpansionStatus()
        {
        }
    }

    [Serializable]
    public class CardExpansionDetails
    {
        [JsonProperty]
        public int MainSetCount;

        [JsonProperty]
        public int MasterSetCount;

        [JsonProperty]
        public string SeriesId;

        [JsonProperty]
        public double OAReleaseDate;

        [JsonProperty]
        public IReadOnlyCollection<string> IncludedSetIds;
    }

    public class CardDexLastAccessedContext : RainierContext
    {
        public const string UPDATE_LAST_ACCESSED_TIMESTAMP = "update-last-accessed-timestamp";
        public long LastAccessedUnixMs;

        public CardDexLastAccessedContext() { }
        /// <summary>
        /// This constructor tags the context with the CARD_DEX type, which the parameterless one
        /// leaves unset.
        /// </summary>
        public CardDexLastAccessedContext(string query) : base(query, RainierContext.RainierContextType.CARD_DEX)
        {
        }
    }

    public class CardDexStatusResponse : RainierResponse
    {
        public const string GET_CARD_DEX_STATUS = "get-card-dex-status";
        public long LastAccessedUnixMs;
        /// <summary>
        /// Starts as an empty dictionary, so a fresh response can be iterated without a null check.
        /// </summary>
        public Dictionary<string, CardDexExpansionStatus> ProgressPerCardSet = new Dictionary<string, CardDexExpansionStatus>();
    }
}
