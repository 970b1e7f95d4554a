/*
 * Holds the per-player data sent with a match: identity, experience, deck, outfit, competitive
 * rating and deck size. One constructor derives it from a PlayerInfo and its settings, the other
 * takes each value directly.
 */
using System;
using Newtonsoft.Json;
using SharedSDKUtils;
using SharedLogicUtils.DataTypes;

namespace SharedSDKUtils
{
    [Serializable]
    public class PlayerDetails
    {
        [JsonProperty] public string playerId = "";
        [JsonProperty] public string playerEntityId = "";
        [JsonProperty] public string playerName = "";
        [JsonProperty] public uint playerExp = 0;
        [JsonProperty] public DeckInfo deckInfo;
        [JsonProperty] public Outfit outfit;
        [JsonProperty] public uint competitiveElo = 0;
        [JsonProperty] public int deckSize = 60;

        /// <summary>
        /// Private, so only JSON deserialization uses it; field defaults apply first and keys
        /// present in the JSON overwrite them.
        /// </summary>
        [JsonConstructor]
        private PlayerDetails()
        {
        }
        
        public PlayerDetails(PlayerInfo playerInfo, string playerEID, int deckSize = 60)
        {
            playerEntityId = playerEID;
            playerId = playerInfo.playerID;
            playerName = playerInfo.playerName;
            playerExp = playerInfo.playerExp;
            // playerInfo.settings must be non-null here; PlayerInfo leaves it null by default.
            deckInfo = playerInfo.settings.deckInfo;
            outfit = playerInfo.settings.outfit;

            // The rating is copied only for the SingleStar league; any other league leaves
            // competitiveElo at 0.
            if (playerInfo.seasonLeagueNumber == (uint)LeagueType.SingleStar)
            {
                competitiveElo = playerInfo.elo;
            }

            this.deckSize = deckSize;
        }

        /// <summary>
        /// deckSize is not a parameter here and stays at 60.
        /// </summary>
        public PlayerDetails(string playerId, string playerEntityId, string playerName, uint playerExp, DeckInfo deckInfo, Outfit outfit, uint competitiveElo)
        {
            this.playerId = playerId;
            this.playerEntityId = playerEntityId;
            this.playerName = playerName;
            this.playerExp = playerExp;
            this.deckInfo = deckInfo;
            this.outfit = outfit;
            this.competitiveElo = competitiveElo;
        }
    }
}
