/*
 * Tracks one player's identity, queue time, chosen settings, rating and season data, quests,
 * analytics and ready-up status within a match state.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SharedLogicUtils.DataTypes.ClientAnalytics;
using SharedLogicUtils.DataTypes.Quest;

namespace SharedSDKUtils
{
    [Serializable]
    public class PlayerInfo
    {
        [JsonProperty] public string playerID = "";
        [JsonProperty] public string playerName = "";
        [JsonProperty] public int timeInQueue = 0;
        /// <summary>
        /// Null until assigned; GameState.DisableGameReap and the PlayerDetails constructor read
        /// through it.
        /// </summary>
        [JsonProperty] public PlayerSettings settings = null;
        [JsonProperty] public bool sentPlayerInfo = false;
        [JsonProperty] public int playerWinStreak = 0;
        [JsonProperty] public uint elo = 0;
        [JsonProperty] public uint playerExp = 0;
        [JsonProperty] public uint currentSeason = 0;
        [JsonProperty] public string seasonLeague = null;
        /// <summary>
        /// PlayerDetails compares this with LeagueType.SingleStar to decide whether elo is passed
        /// on.
        /// </summary>
        [JsonProperty] public uint seasonLeagueNumber = 0;
        [JsonProperty] public string seasonTier = null;
        [JsonProperty] public uint prestigeNormalizedLevel = 0;
        [JsonProperty] public List<BaseQuestData> questData = new List<BaseQuestData>();
        [JsonProperty] public ClientAnalyticsData ClientGeneralAnalyticsData = null;
        [JsonProperty] public bool readyUp = false;
        [JsonProperty] public uint readyUpTimeout = 0;
        [JsonProperty] public bool canUseDebug = false;

        public bool CheckCanAdjustTimeSettings(GameState gameState)
        {
            // Debug rights alone suffice; otherwise only a sandbox gameplay type on the match
            // allows it.
            return canUseDebug || (gameState.gameplayType == MatchLogic.GameplayType.SandBox);
        }
    }
}
