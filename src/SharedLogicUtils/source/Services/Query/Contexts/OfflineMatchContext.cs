/*
 * A request context for offline match queries: it names the query for getting AI customizations,
 * carries a game mode whose declared default is the enum's default, and is tagged OFFLINE_MATCH.
 */
using System.ComponentModel;
using MatchLogic;

namespace SharedLogicUtils.source.Services.Query.Contexts
{
    public class OfflineMatchContext : RainierContext
    {
        public const string OFFLINE_GET_AI_CUSTOMIZATIONS = "offline-get-ai-customizations";

        [DefaultValue(default(GameMode))]
        public GameMode gameMode;

        public OfflineMatchContext()
        {
        }

        public OfflineMatchContext(string query)
            : base(query, RainierContextType.OFFLINE_MATCH)
        {
        }
    }
}
