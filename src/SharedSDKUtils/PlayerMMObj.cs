/*
 * Records a player waiting in matchmaking with their context and a timestamp taken from
 * DateTimeProvider, which UpdateTime refreshes.
 */
using System;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes;
using SharedLogicUtils.source.Services.Query.Contexts;
using MatchLogic;
using TimeProvider.source;

namespace SharedSDKUtils
{
    [Serializable]
    public class PlayerMMObj
    {
        [JsonProperty] public string playerId = "";
        [JsonProperty] public string playerName = "";
        [JsonProperty] public MatchmakingContext matchmakingContext;
        /// <summary>
        /// Evaluated at construction; on deserialization a dateTime in the JSON replaces it.
        /// </summary>
        [JsonProperty] public DateTime dateTime = DateTimeProvider.UtcNowTimeTraveled;

        [JsonConstructor]
        private PlayerMMObj()
        {
        }

        public PlayerMMObj(string playerId, string playerName, MatchmakingContext match)
        {
            this.playerId = playerId;
            this.playerName = playerName;
            matchmakingContext = match;
        }

        public void UpdateTime()
        {
            // Overwrites the stored time with the provider's current UTC value.
            dateTime = DateTimeProvider.UtcNowTimeTraveled;
        }
    }
}
