/*
 * A request context for finding a match. It carries the game mode and type, lobby and invite
 * codes, the chosen outfit and deck, sets and card database configs, and timer settings, and it
 * has a readable text form.
 */
using System;
using System.Collections.Generic;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class MatchmakingContext : RainierContext
    {
        /// <summary>
        /// The defaults describe a 1v1 standard unlimited match with a match time of 1500 and all
        /// timers and auto-select on; strings start empty rather than null.
        /// </summary>
        public GameplayType gameplayType = GameplayType.OneV1;

        public GameMode gameMode = GameMode.StandardUnlimited;

        public string lobbyCode = "";

        public string outfitID = "";

        public string deckID = "";

        public string inviteGuid = "";

        public List<string> sets;

        public List<string> cardDatabaseConfigs;

        public float matchTime = 1500f;

        public bool useAutoSelect = true;

        public bool useMatchTimer = true;

        public bool useOperationTimer = true;

        [Obsolete("not used as of version 3.3.x")]
        public uint currentSeason;

        public string cardDataVersion = "";

        public MatchmakingContext()
        {
        }

        public MatchmakingContext(string query)
            : base(query, RainierContextType.MATCHMAKING)
        {
        }

        /// <summary>
        /// Null set lists print as empty. The text appends one name:value line per field to the
        /// base text, and every line ends with a newline.
        /// </summary>
        public override string ToString()
        {
            string setsText = "";
            if (sets != null)
            {
                setsText = string.Join(", ", sets);
            }
            string cardDatabaseConfigsText = "";
            if (cardDatabaseConfigs != null)
            {
                cardDatabaseConfigsText = string.Join(", ", cardDatabaseConfigs);
            }
            // The obsolete currentSeason is still printed.
            return base.ToString() + "\n" + $"{nameof(gameplayType)}:{gameplayType}\n" + $"{nameof(gameMode)}:{gameMode}\n" + "lobbyCode:" + lobbyCode + "\noutfitID:" + outfitID + "\ndeckID:" + deckID + "\ninviteGuid:" + inviteGuid + "\nsets:" + setsText + "\ncardDatabaseConfigs:" + cardDatabaseConfigsText + "\n" + $"{nameof(matchTime)}:{matchTime}\n" + $"{nameof(useAutoSelect)}:{useAutoSelect}\n" + $"{nameof(useMatchTimer)}:{useMatchTimer}\n" + $"{nameof(useOperationTimer)}:{useOperationTimer}\n" + $"{nameof(currentSeason)}:{currentSeason}\n" + "cardDataVersion:" + cardDataVersion + "\n";
        }
    }
}
