/*
 * Holds a player's match preferences with their defaults: name, match time, auto-select, deck,
 * outfit, timer switches and gameplay type, game mode and match mode.
 */
using System;
using Newtonsoft.Json;
using SharedSDKUtils;
using SharedLogicUtils.DataTypes;

namespace SharedSDKUtils
{
    [Serializable]
    public class PlayerSettings
    {
        [JsonProperty] public string name = "";
        [JsonProperty] public float matchTime = 1500;
        [JsonProperty] public bool useAutoSelect = true;
        /// <summary>
        /// Deck and outfit start as new instances, so they are non-null on a fresh object.
        /// </summary>
        [JsonProperty] public DeckInfo deckInfo = new DeckInfo();
        [JsonProperty] public Outfit outfit = new Outfit();
        /// <summary>
        /// GameState.DisableGameReap checks this for false together with canUseDebug.
        /// </summary>
        [JsonProperty] public bool useMatchTimer = true;
        [JsonProperty] public bool useOperationTimer = true;
        [JsonProperty] public MatchLogic.GameplayType gameplayType = MatchLogic.GameplayType.Standard;
        [JsonProperty] public MatchLogic.GameMode gameMode = MatchLogic.GameMode.MatchMaking;
        [JsonProperty] public MatchLogic.MatchMode matchMode = MatchLogic.MatchMode.PvP;

        [JsonConstructor]
        public PlayerSettings()
        {
        }
    }
    
}
