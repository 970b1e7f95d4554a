/*
 * A request context for player stats queries: reading stats and viewing or granting pending match
 * currency, with the gameplay type and game mode involved. It is tagged PLAYER_STATS.
 */
using System.ComponentModel;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class PlayerStatsContext : RainierContext
    {
        /// <summary>
        /// This constant's value differs from READ_PLAYER_STATS's by a test- prefix.
        /// </summary>
        public const string QUERY_READ_PLAYER_STATS = "test-read-player-stats";

        public const string VIEW_PENDING_MATCH_CURRENCY = "view-pending-match-currency";

        public const string GRANT_PENDING_STATS_CURRENCY = "grant-pending-stats-currency";

        public const string READ_PLAYER_STATS = "read-player-stats";

        public const string READ_ALL_PLAYER_STATS = "read-all-player-stats";

        [DefaultValue(default(GameplayType))]
        public GameplayType gameplayType;

        [DefaultValue(default(GameMode))]
        public GameMode gameMode;

        public PlayerStatsContext()
        {
        }

        public PlayerStatsContext(string query)
            : base(query, RainierContextType.PLAYER_STATS)
        {
        }
    }
}
