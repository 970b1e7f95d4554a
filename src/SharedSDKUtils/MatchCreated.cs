/*
 * Carries the match announcement: the players' details, offline and AI flags, feature set, data
 * build identifiers and match id, plus a cache-clear flag and ready-up timeout.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedSDKUtils;

namespace SharedSDKUtils
{
    [Serializable]
    public class MatchCreated
    {
        [JsonProperty] public PlayerDetails[] players;
        [JsonProperty] public bool offlineMatch;
        [JsonProperty] public bool useAI;
        [JsonProperty] public Dictionary<string, bool> featureSet;
        
        [JsonProperty] public string gameDataBuildDate = "";
        [JsonProperty] public string cardDataBuildDate = "";
        [JsonProperty] public string cardCacheVersion = "";
        [JsonProperty] public string matchLogicVersion = "";
        [JsonProperty] public string matchId = "";
        
        [JsonProperty] public bool clearCache = true;

        /// <summary>
        /// Stays 60 when the JSON lacks it, since field initializers run before JSON values are
        /// applied.
        /// </summary>
        [JsonProperty] public uint readyUpTimeout = 60;
        
        [JsonConstructor]
        public MatchCreated()
        {
        }
        
        public string Print()
        {
            // Requires players to hold at least two non-null entries; a null array or a single
            // player throws here.
            return $"MatchCreated\ngameDataBuildDate:{gameDataBuildDate}\ncardDataBuildDate:{cardDataBuildDate}\nMatchLogicVersion:{matchLogicVersion}\nmatchId:{matchId}\nPlayer1ID:{players[0].playerId}\nPlayer1Name:{players[0].playerName}\nPlayer2ID:{players[1].playerId}\nPlayer2Name:{players[1].playerName}\n" +
                   $"{nameof(readyUpTimeout)}:{readyUpTimeout}";
        }
    }
}
