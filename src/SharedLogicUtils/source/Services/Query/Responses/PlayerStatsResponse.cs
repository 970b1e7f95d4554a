/*
 * Response with the tracked stats for one gameplay type and game mode, along with pending and
 * total unclaimed match soft currency.
 */
using System;
using System.Text;
using MatchLogic;
using SharedLogicUtils.source.DataTypes;
using PlayerStats = SharedLogicUtils.source.DataTypes.PlayerStats;

namespace SharedLogicUtils.source.Services.Query.Responses
{
    [System.Serializable]
    public class PlayerStatsResponse : RainierResponse
    {
        public GameplayType gameplayType;
        public GameMode gameMode;
        public PlayerStats.TrackedStats trackedStats;
        public int pendingMatchSoftCurrency;
        public int totalUnclaimedMatchSoftCurrency;

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine($"Pending Match Soft Currency: {pendingMatchSoftCurrency}");
            sb.AppendLine($"Total Unclaimed Soft Currency: {totalUnclaimedMatchSoftCurrency}");
            sb.AppendLine($"Gameplay Type: {gameplayType}");
            sb.AppendLine($"Game Mode: {gameMode}");
            sb.AppendLine($"Tracked Stats:");
            // Appends the stats' own ToString output; when trackedStats is null, StringBuilder
            // appends nothing.
            sb.Append(trackedStats);
            return sb.ToString();
        }
    }
}
